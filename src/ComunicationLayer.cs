/*
 * Keeps one TCP connection to the game server. Start_Conexion connects and starts a background
 * reader that pushes each received line into the Command_Pull. Send and SendNoConfirmation both
 * write one serialized command followed by a newline. Connected_Flag goes false when connecting
 * fails, when Close_Conexion runs or when the reader ends, and Client_Is_Connected reports it.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DaldeLia
{
    /// <summary>
    /// Conexión TCP con el servidor de juego: un PanPokerDbStructure en JSON por línea
    /// </summary>
    public class ComunicationLayer
    {
        private readonly Command_Pull Cmm_Pull;
        private readonly SerializeObj Serializer = new SerializeObj();
        /// <summary>
        /// Held around each write so that commands sent from different threads do not mix their
        /// bytes within a line.
        /// </summary>
        private readonly object Send_Lock = new object();
        private TcpClient Client;
        private NetworkStream Client_Stream;
        private volatile bool Connected_Flag;

        public ComunicationLayer(Command_Pull Pull)
        {
            Cmm_Pull = Pull;
        }

        public void Start_Conexion(string Host, int Port)
        {
            try
            {
                Client = new TcpClient(Host, Port);
                Client_Stream = Client.GetStream();
                Connected_Flag = true;
                // Runs in the background, so the reader does not keep the process alive.
                new Thread(Read_Commands) { IsBackground = true }.Start();
            }
            catch (Exception)
            {
                // No exception leaves this method; the flag is the only sign of the failure.
                Connected_Flag = false;
            }
        }

        public bool Client_Is_Connected()
        {
            return Connected_Flag;
        }

        public bool Send(PanPokerDbStructure Cmd, Command_Pull Pull)
        {
            return Write_Command(Cmd);
        }

        public bool SendNoConfirmation(PanPokerDbStructure Cmd, Command_Pull Pull)
        {
            return Write_Command(Cmd);
        }

        public void Close_Conexion()
        {
            Connected_Flag = false;
            Client?.Close();
        }

        private bool Write_Command(PanPokerDbStructure Cmd)
        {
            try
            {
                // Serializing happens outside the lock; only the bytes and their newline are
                // written together under it.
                byte[] Data = Serializer.ObjToByte(Cmd);
                lock (Send_Lock)
                {
                    Client_Stream.Write(Data, 0, Data.Length);
                    Client_Stream.WriteByte((byte)'\n');
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure gives false, including a write made before a connection exists.
                return false;
            }
        }

        // Cada línea recibida pasa, deserializada, a la cola de comandos; una línea que no se deserializa se anota y se salta.
        // Si la lectura falla o el servidor cierra, la conexión queda como desconectada (las mesas lo vigilan)
        private void Read_Commands()
        {
            try
            {
                StreamReader Reader = new StreamReader(Client_Stream, Encoding.UTF8);
                string Line;
                while ((Line = Reader.ReadLine()) != null)
                {
                    try
                    {
                        Cmm_Pull.Add_Command(Serializer.ByteToObj(Encoding.UTF8.GetBytes(Line)));
                    }
                    catch (Exception Ex)
                    {
                        new DatalayerCls().Insert_Error(Ex.Message, "Read_Commands");
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached at end of stream, on a read error, and after Close_Conexion closes the
            // client.
            Connected_Flag = false;
        }
    }
}
