/*
 * Checks app-level behaviour kept in shared static state: that the 52 server card names in
 * App.Server_Original_card line up index by index with the image names in App.Mobile_card, that
 * DatalayerCls.Insert_Error adds exactly one line to its log file, and that building a
 * CarouselViePg for a table title shows the open-tables page and selects that table. The carousel
 * test adds two pages to the shared Global_Variables.GametableList and takes them out again in
 * finally, so later tests do not find them there.
 */
using System.IO;
using DaldeLia;
using Xamarin.Forms;
using Xunit;

namespace DaldeLia.Tests
{
    public class AppTests
    {
        [Fact]
        public void Every_Server_Card_Shows_Its_Own_Image()
        {
            // Four suits times thirteen ranks: the list must hold exactly 52 server names.
            Assert.Equal(52, App.Server_Original_card.Count);
            foreach (string suit in new[] { "Espada", "Corazon", "Diamante", "Trebol" })
            {
                foreach (string rank in new[] { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" })
                {
                    // A server name pairs rank and suit, e.g. "10-Corazon"; the image at the same
                    // index must be suit_rank, "Corazon_10.png". If no name matches, Find gives
                    // null, IndexOf gives -1 and the indexer throws, so a missing card fails with
                    // an exception rather than an unequal value.
                    string Card = rank + "-" + suit;
                    var CardToShow = App.Server_Original_card.Find(x => x.Contains(Card));
                    Assert.Equal(suit + "_" + rank + ".png", App.Mobile_card[App.Server_Original_card.IndexOf(CardToShow)]);
                }
            }
        }

        [Fact]
        public void Insert_Error_Appends_A_Line()
        {
            // Counts the lines before the call and takes 0 when the log does not exist yet, so the
            // test holds for a fresh log and for one left by earlier runs.
            int Before = File.Exists(DatalayerCls.Error_Log) ? File.ReadAllLines(DatalayerCls.Error_Log).Length : 0;

            new DatalayerCls().Insert_Error("prueba de error", "AppTests");

            string[] Lines = File.ReadAllLines(DatalayerCls.Error_Log);
            Assert.Equal(Before + 1, Lines.Length);
            // Only the end of the new last line is fixed, as the caller name, " | " and the
            // message; anything written before them on that line is left free.
            Assert.EndsWith("AppTests | prueba de error", Lines[Lines.Length - 1]);
        }

        [Fact]
        public void CarouselViePg_Shows_The_Open_Tables_On_That_Table()
        {
            ContentPage MesaA = new ContentPage { Title = "Mesa A" };
            ContentPage MesaB = new ContentPage { Title = "Mesa B" };
            Global_Variables.GametableList.Children.Add(MesaA);
            Global_Variables.GametableList.Children.Add(MesaB);
            // A fresh Application is made first, so the NavigationPage checked below can only have
            // been set while the carousel page was being built.
            new Application();
            try
            {
                // Built for the second title: the test expects MesaB selected, MesaB at index 1 of
                // TablePages, and PagenameLst holding both titles in the order they were added.
                new CarouselViePg("Mesa B");

                Assert.Same(Global_Variables.GametableList, ((NavigationPage)Application.Current.MainPage).CurrentPage);
                Assert.Same(MesaB, Global_Variables.GametableList.SelectedItem);
                Assert.Equal(1, Global_Variables.TablePages.FindIndex(x => x == MesaB));
                Assert.Equal(new[] { "Mesa A", "Mesa B" }, Global_Variables.PagenameLst);
            }
            finally
            {
                // Removes the two pages even when an assertion fails, so the shared list is not
                // left holding them.
                Global_Variables.GametableList.Children.Remove(MesaA);
                Global_Variables.GametableList.Children.Remove(MesaB);
            }
        }
    }
}
