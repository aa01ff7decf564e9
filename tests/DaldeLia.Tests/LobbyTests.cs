using Xunit;

namespace DaldeLia.Tests
{
    public class LobbyTests
    {
        [Fact]
        public void A_Table_Tapped_In_The_Lobby_Opens_And_Takes_A_Seat()
        {
            NlhTable6Max01 Table = Servers.Open_Table(0);
            try
            {
                Assert.Equal("Mesa 1", Table.Title);
                Assert.Contains(Table, Global_Variables.GametableList.Children);
                Servers.On_Main(() => Example.Program.Do("tap EntrarBtn01"));
                Servers.Wait_Until(() => Table.FindByName<Xamarin.Forms.Label>("playername01").Text == "UserTest01");
            }
            finally
            {
                Servers.Close_Tables();
            }
        }
    }
}
