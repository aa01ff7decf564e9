/*
 * Declares plain data holders in the DaldeLia namespace. Every class here has only public fields,
 * with no constructors, properties or methods, so an instance holds exactly what its fields were
 * set to. Several shapes repeat: PlayHistory's twelve fields reappear in the same order inside
 * vTransHistory and EnvioPremioPendiente, and Jackpotit and InitialJackpotit have identical
 * fields. Unassigned fields keep C# defaults, so numbers read 0, strings and the nullable bool
 * read null, and DateTime fields hold default(DateTime).
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.WebSockets;

namespace DaldeLia
{
    /// <summary>
    /// Keeps the login pair alongside counters and two DateTime fields; nothing here ties
    /// dateDailyFun to dailycounter, so any reset of the counter is up to whoever fills the object.
    /// </summary>
    public class User
    {
        public int user_cd;
        public string loginname;
        public string loginpass;
        public double dailycounter;
        public System.DateTime dateDailyFun;
        public System.DateTime datefirsttimefun;
        public int availablecounter;
    }

    /// <summary>
    /// Records a deposit with separate reception and validation times; until set, is_approved stays
    /// false and datevalidation stays default(DateTime).
    /// </summary>
    public class Trandeposit
    {
        public int tdepo_cd;
        public int usr_cd;
        public double amount;
        public string validator;
        public bool is_approved;
        public System.DateTime datereception;
        public System.DateTime datevalidation;
        public int bankaccount_cd;
        public string reference;
    }

    /// <summary>
    /// Tracks a withdrawal through two independent flags, isaproved and ispayment, each with its
    /// own DateTime; the class itself does not require payment to follow approval.
    /// </summary>
    public class TranWithDraw
    {
        public int twd;
        public int user_cd;
        public System.DateTime date;
        public double amount;
        public string validator;
        public bool isaproved;
        public bool ispayment;
        public string reference;
        public System.DateTime datevalidation;
        public System.DateTime datepayment;
        public string bankname;
        public double balance;
        public int bankaccount_cd;
        public int id;
    }

    public class vDaily
    {
        public int loginname;
    }

    public class Permissions
    {
        public int user_cd;
    }


    

   

    public class Paquetes
    {
        public int package_cd;
        public double amount;
        public int chips;
        public string description;
        public string status;
    }

    /// <summary>
    /// Adds lines, user_cd, premiososPK, balance and totalballance around the PlayHistory field
    /// set; the shared fields keep the same names and types, so copying between the two is a
    /// field-by-field assignment.
    /// </summary>
    public class EnvioPremioPendiente
    {
        public int lines;
        public int user_cd;
        public string premiososPK;
        public int autom_cd;
        public string modelo;
        public double apuesta;
        public int cantGamas;
        public double Premio;
        public string Detalle_Gama;
        public int Bono_premio;
        public int Bono_Cant;
        public string Multiline;
        public int MultiOnly;
        /// <summary>
        /// Kept as a string rather than a DateTime, unlike the dates in other classes, so any
        /// parsing or ordering by this value falls to the reader.
        /// </summary>
        public string fecha_apuesta;
        public string isPayout;
        public double balance;
        public double totalballance;
    }

    /// <summary>
    /// Same twelve fields as PlayHistory followed by user_cd, saldo, fecha and reference; fecha is
    /// also text.
    /// </summary>
    public class vTransHistory
    {
        public int autom_cd;
        public string modelo;
        public double apuesta;
        public int cantGamas;
        public double Premio;
        public string Detalle_Gama;
        public int Bono_premio;
        public int Bono_Cant;
        public string Multiline;
        public int MultiOnly;
        public string fecha_apuesta;
        public string isPayout;
        public int user_cd;
        public double saldo;
        public string fecha;
        public string reference;
    }

    public class PlayHistory
    {
        public int autom_cd;
        public string modelo;
        public double apuesta;
        public int cantGamas;
        public double Premio;
        public string Detalle_Gama;
        public int Bono_premio;
        public int Bono_Cant;
        public string Multiline;
        public int MultiOnly;
        public string fecha_apuesta;
        public string isPayout;
    }

    public class TransHistoryAutomatic
    {
        public int transhistorautom_cd;
    }

    public class Automatic
    {
        public int autom_cd;
        public string modelo;
        public string descripcion;
        public long denomination;
    }

    public class ConfigurationTable
    {
        public int param_cd;
        public string description;
        /// <summary>
        /// Stored as text for every parameter, so numeric or boolean settings must be parsed by the
        /// caller.
        /// </summary>
        public string value;
    }

    public class Registrations
    {
        public int register_cd;
        public int user_cd;
        public int isdrc;
        public string idcode;
        public System.DateTime birthdate;
        public string location;
        public string safetycard;
        public bool isconfirmed;
        public System.DateTime datevalidation;
        public string validator;
        public string mail;
        public string phone;
        public string name;
    }

    public class Premios
    {
        public string gama;
        public int cantcartas;
    }

    public class vPremios
    {
        public double premio;
    }

    /// <summary>
    /// Mixes long counters (the ceil fields) with int counters and a double cash field; the long
    /// fields can hold totals beyond the int limit of about 2.1 billion.
    /// </summary>
    public class SummaryAccounting
    {
        public int sacc_cd;
        public System.DateTime start_date;
        public System.DateTime final_date;
        public string machineid;
        public long initialceil;
        public long finalceil;
        public long inputceil;
        public long outputceil;
        public long totalinlockceil;
        public long totaloutlockceil;
        public double cash;
        public int canceled_credit_count;
        public int drops;
        public int coin_counter;
        public int in_counter;
        public int gonoGO_counter;
        public int out_counter;
        public int wins;
        public int games_lost;
        public int games_payout;
        public int credit_out;
    }

    public class vBetsLastTenDays
    {
        public double premios;
        public double apuestas;
    }

    public class ObtenerDatosUsuario
    {
        public int user_cd;
        public string loginname;
        public string name;
        public string location;
        public double balance;
        public int reg_cd;
        public int registrado;
        public System.DateTime datereg;
        public string limited;
        public int limitperday;
        public int limitpergame;
        public string isLogged;
    }

    public class InitialJackpot
    {
        public int autom_cd;
        public double jackpot;
    }

    /// <summary>
    /// Same two fields as InitialJackpotit but a distinct type, so one cannot be assigned to the
    /// other without copying.
    /// </summary>
    public class Jackpotit
    {
        public double jackpot;
        public string colors;
    }

    public class InitialJackpotit
    {
        public double jackpot;
        public string colors;
    }

    /// <summary>
    /// Inside DaldeLia an unqualified Version resolves to this class, not to System.Version from
    /// the using directive.
    /// </summary>
    public class Version
    {
        public int ver_cd;
        public int versionnumber;
        public string description;
        public System.DateTime release_date;
        public bool activo;
    }

    public class RankingIT
    {
        public string posicion;
        public int cantidad;
        public int user_cd;
        public string loginname;
    }

    public class TopFivePlayers
    {
        public double totalpremio;
        public int user_cd;
        public string loginname;
    }

    public class AutoplayStatus
    {
        /// <summary>
        /// Nullable, so there are three states: true, false, and null when no value was set.
        /// </summary>
        public bool? autoplay;
    }

    public class Notifications
    {
        public int system_cd;
        public string subject;
        public string Debug;
        public string description;
        public string status;
    }
}
