/*
 * Static settings shared by the whole process: user code, server addresses, screen metrics, and
 * the one CarouselPage that holds every open table page.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace DaldeLia
{
    public static class Global_Variables
    {
        public static string Global_Version;
        public static string Global_user_cd;
        /// <summary>
        /// Host and port are kept in one string here, unlike Host, which is paired with Port.
        /// </summary>
        public static string Global_Services_Host = "localhost:5080";
        public static string Global_Db_Host = "localhost";
        public static string Host;
        public static int Port = 5090;
        public static double ScreenWidth;
        public static double ScreenHeight;
        public static double density;
        public static CarouselPage GametableList = new CarouselPage();
        // The open tables and their names are read from GametableList (copies: removing from them changes nothing).
        public static List<Page> TablePages => new List<Page>(GametableList.Children);
        /// <summary>
        /// Rebuilt from a fresh copy on each read, in the carousel's child order.
        /// </summary>
        public static List<string> PagenameLst => TablePages.ConvertAll(p => p.Title);
        public static NlhGames ActiveGamesVar;
    }
}
