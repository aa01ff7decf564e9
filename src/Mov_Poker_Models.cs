/*
 * Defines two plain data holders with no behavior of their own. PanPokerDbStructure is a
 * serializable record whose public fields are fixed-size char arrays, plus one byte buffer, all
 * allocated by its constructor. Playercards_cls groups five Xamarin.Forms Image views created
 * alongside each instance.
 */
using System;
using System.Net.Cache;

using Xamarin.Forms;

using Syncfusion.XForms.Chat;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Net.Sockets;


namespace DaldeLia
{
    /// <summary>
    /// Serializable lets formatters that honor this attribute include every public array field;
    /// callers write values into the preallocated arrays.
    /// </summary>
    [Serializable]
    public class PanPokerDbStructure
    {

        public Char[] Command;
        public Char[] SubCommand;
        public Char[] Game_cd;
        public Char[] Table_cd;
        public Char[] User_cd;
        public Char[] Handle;
        public Char[] PlayerAction;
        public Char[] PlayerActionAmount;
        public Char[] PlayerBalance;
        public Char[] NextPlayerMinBet;
        public Char[] PotAmount;
        public Char[] Card;
        public Char[] CardNUmber;
        public Char[] Small_Blind;
        public Char[] Big_Blind;
        public Char[] Button_Pos;
        public Char[] Flop_Card_1;
        public Char[] Flop_Card_2;
        public Char[] Flop_Card_3;
        public Char[] Turn;
        public Char[] River;
        public Char[] Player_Pos;
        public Char[] MaxTablePlayers;
        public Char[] PlayerMaxTimetoAct;
        public Char[] Player_Bet_Total_Amt;
        public Char[] Big_Blind_Pos;
        public Char[] Small_Blind_Pos;
        public byte[] Binary_Data;
        public Char[] Binary_Data_Length;
        public Char[] Command_Date_Time;
        public Char[] Command_Sequential;
        public Char[] Avatar;


        /// <summary>
        /// Gives every instance arrays of the same fixed capacity, so the capacity does not depend
        /// on caller input; chars start as '\0' and bytes as 0. For example, Command has 6 slots,
        /// so a 6-character value fills it exactly.
        /// </summary>
        public PanPokerDbStructure()  // Constructor
        {

            Command = new Char[6];
            SubCommand = new Char[6];
            Game_cd = new Char[13];
            Table_cd = new Char[13];
            User_cd = new Char[13];
            Handle = new Char[13];
            PlayerAction = new Char[13];
            PlayerActionAmount = new Char[13];
            PlayerBalance = new Char[13];
            NextPlayerMinBet = new Char[13];
            PotAmount = new Char[13];
            Card = new Char[13];
            CardNUmber = new Char[13];
            Small_Blind = new Char[13];
            Big_Blind = new Char[13];
            // Button_Pos has only 3 slots, unlike the 13 used by most fields.
            Button_Pos = new Char[3];
            Flop_Card_1 = new Char[13];
            Flop_Card_2 = new Char[13];
            Flop_Card_3 = new Char[13];
            Turn = new Char[13];
            River = new Char[13];
            Player_Pos = new Char[13];
            MaxTablePlayers = new Char[13];
            PlayerMaxTimetoAct = new Char[13];
            Player_Bet_Total_Amt = new Char[13];
            Big_Blind_Pos = new Char[13];
            Small_Blind_Pos = new Char[13];
            // Binary_Data is the only byte array, with room for 1024 bytes.
            Binary_Data = new Byte[1024];
            Binary_Data_Length = new Char[13];
            Command_Date_Time = new Char[13];
            Command_Sequential = new Char[13];
            // Avatar has 65 slots, the largest char field.
            Avatar = new char[65];






        }



    }



  

    /// <summary>
    /// Each instance creates five Image views; only Card01 sets Source, to an empty string.
    /// </summary>
    class Playercards_cls
    {

        public Image Card01 = new Image { Source = "" };
        public Image Card02 = new Image { };
        public Image Card03 = new Image { };
        public Image Card04 = new Image { };
        public Image Card05 = new Image { };




    }

}
