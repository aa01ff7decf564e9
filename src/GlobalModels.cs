/*
 * Plain data holders with public get-set properties and no logic of their own.
 */
namespace GlobalModels
{
    /// <summary>
    /// Money values are decimal, while BuyIn and Playerscount are kept as strings.
    /// </summary>
    public class GameInfo
    {
        public int Sesion_cd { get; set; }
        public int Game_cd { get; set; }
        public int Table_cd { get; set; }
        public string Tablename { get; set; }
        public string Blinddescr { get; set; }
        public decimal BigBlind { get; set; }
        public decimal Min_Entry_amt { get; set; }
        public string BuyIn { get; set; }
        public string Playerscount { get; set; }
        public int Max_Table_Players_To_Start { get; set; }
        public int Table_Started { get; set; }
        public int MaxPlayers { get; set; }
    }

    /// <summary>
    /// One user's two cards and an amount, keyed by Hand_cd.
    /// </summary>
    public class LastHand
    {
        public int Hand_cd { get; set; }
        public string User_cd { get; set; }
        public string Source_card_01 { get; set; }
        public string Source_card_02 { get; set; }
        public decimal Amt { get; set; }
    }

    /// <summary>
    /// The five board cards of one hand, one property per position.
    /// </summary>
    public class Board_cards
    {
        public int Hand_cd { get; set; }
        public string Card1 { get; set; }
        public string Card2 { get; set; }
        public string Card3 { get; set; }
        public string Card4 { get; set; }
        public string Card5 { get; set; }
    }

    /// <summary>
    /// Keeps an image view together with a source string.
    /// </summary>
    public class AvatarList
    {
        public Xamarin.Forms.Image AvatarImg { get; set; }
        public string Source { get; set; }
    }

    /// <summary>
    /// Pairs a flag with a position.
    /// </summary>
    public class Big_No_Wait
    {
        public bool Big_No_Wait_Ind { get; set; }
        public int Big_No_Wait_Pos { get; set; }
    }
}
