/*
 * Keeps the commands received for one table in a locked list and builds outgoing ones. Add_Command
 * appends and wakes a caller waiting in Get_First_Command_Struct. Callers peek at the head or
 * search by command text, and must call Remove_Command once a command is handled, since peeking
 * leaves it queued. SetCommandValues fills an empty game, table or user code with the one given to
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DaldeLia
{
    /// <summary>
    /// Cola de los comandos recibidos de una mesa y armado de los comandos a enviar
    /// </summary>
    public class Command_Pull
    {
        /// <summary>
        /// Every access locks this list, and it is also the monitor that Add_Command pulses.
        /// </summary>
        private readonly List<PanPokerDbStructure> Command_List = new List<PanPokerDbStructure>();
        private readonly string Pull_Game_cd;
        private readonly string Pull_Table_cd;
        private readonly string Pull_User_cd;

        public Command_Pull(int Game_cd, int Table_cd, string User_cd)
        {
            Pull_Game_cd = Game_cd.ToString();
            Pull_Table_cd = Table_cd.ToString();
            Pull_User_cd = User_cd;
        }

        // Con la cola vacía espera hasta 1 ms a que llegue un comando, para que los ciclos de lectura no giren en vacío
        public PanPokerDbStructure Get_First_Command_Struct()
        {
            lock (Command_List)
            {
                if (Command_List.Count == 0)
                {
                    // Wait releases the lock so Add_Command can enter and pulse; if nothing is
                    // added, the call returns null after about 1 ms.
                    Monitor.Wait(Command_List, 1);
                }
                // The head stays in the list, so the same command comes back until it is removed.
                return Command_List.Count > 0 ? Command_List[0] : null;
            }
        }

        public PanPokerDbStructure Get_First_Command_By_Descr(string Command)
        {
            lock (Command_List)
            {
                // Stored command text is padded with spaces, so it is trimmed before the exact
                // comparison. The first match anywhere in the list is returned, or null if there
                // is none.
                return Command_List.Find(T => new string(T.Command).Trim() == Command);
            }
        }

        public bool Remove_Command(PanPokerDbStructure Cmd)
        {
            lock (Command_List)
            {
                // False when the command is no longer in the list, for example after
                // ClearCommandPull.
                return Command_List.Remove(Cmd);
            }
        }

        public void ClearCommandPull()
        {
            lock (Command_List)
            {
                Command_List.Clear();
            }
        }

        public void Enqueue_Command(string Command)
        {
            // Queues a command built here with only its text set, plus this pull's codes and a new
            // 1024-byte buffer. It goes into the same list as received commands.
            Add_Command(SetCommandValues(Command, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024]));
        }

        internal void Add_Command(PanPokerDbStructure Cmd)
        {
            lock (Command_List)
            {
                Command_List.Add(Cmd);
                Monitor.PulseAll(Command_List);
            }
        }

        public PanPokerDbStructure SetCommandValues(string Command, string SubCommand, string Game_cd, string Table_cd, string User_cd,
            string Handle, string PlayerAction, string NextPlayerMinBet, string PotAmount, string Card, string CardNUmber, string Small_Blind,
            string Player_Bet_Total_Amt, string Big_Blind, string Button_Pos, string Flop_Card_1, string Flop_Card_2, string Flop_Card_3,
            string Player_Pos, string Turn, string River, string PlayerActionAmount, string PlayerBalance, string MaxTablePlayers,
            string PlayerMaxTimetoAct, string Big_Blind_Pos, string Small_Blind_Pos, string Avatar, byte[] Binary_Data)
        {
            PanPokerDbStructure T = new PanPokerDbStructure();
            // Values follow the parameter order and must not be null, since each one is read by
            // length below.
            string[] Values = { Command, SubCommand, Game_cd == "" ? Pull_Game_cd : Game_cd, Table_cd == "" ? Pull_Table_cd : Table_cd,
                User_cd == "" ? Pull_User_cd : User_cd, Handle, PlayerAction, NextPlayerMinBet, PotAmount, Card, CardNUmber, Small_Blind,
                Player_Bet_Total_Amt, Big_Blind, Button_Pos, Flop_Card_1, Flop_Card_2, Flop_Card_3, Player_Pos, Turn, River,
                PlayerActionAmount, PlayerBalance, MaxTablePlayers, PlayerMaxTimetoAct, Big_Blind_Pos, Small_Blind_Pos, Avatar };
            // Campos en el orden de los parámetros; Binary_Data_Length, Command_Date_Time y Command_Sequential quedan en blanco
            Char[][] Fields = { T.Command, T.SubCommand, T.Game_cd, T.Table_cd, T.User_cd, T.Handle, T.PlayerAction, T.NextPlayerMinBet,
                T.PotAmount, T.Card, T.CardNUmber, T.Small_Blind, T.Player_Bet_Total_Amt, T.Big_Blind, T.Button_Pos, T.Flop_Card_1,
                T.Flop_Card_2, T.Flop_Card_3, T.Player_Pos, T.Turn, T.River, T.PlayerActionAmount, T.PlayerBalance, T.MaxTablePlayers,
                T.PlayerMaxTimetoAct, T.Big_Blind_Pos, T.Small_Blind_Pos, T.Avatar, T.Binary_Data_Length, T.Command_Date_Time,
                T.Command_Sequential };

            // Cada texto se rellena con espacios hasta el largo del campo
            for (int i = 0; i < Fields.Length; i++)
            {
                string Value = i < Values.Length ? Values[i] : "";
                for (int j = 0; j < Fields[i].Length; j++)
                {
                    // The writes go into T's own arrays, so those arrays must already be
                    // allocated. A value is cut or padded to its field: with a 4-char field,
                    // "RAISE" becomes "RAIS" and "BET" becomes "BET ". Entries past the end of
                    // Values get spaces only.
                    Fields[i][j] = j < Value.Length ? Value[j] : ' ';
                }
            }
            T.Binary_Data = Binary_Data;
            return T;
        }
    }
}
