namespace DaldeLia
{
    // A face-down card of another player, kept so that SHCRD can show it.
    public class Adjacent_Players_Card_Cls
    {
        /// <summary>
        /// Player_Pos is the seat of the player the cards belong to.
        /// </summary>
        public int Player_Pos { get; set; }
        public string Card1 { get; set; }
        public string Card2 { get; set; }
        public int Card_Ind { get; set; }
    }
}
