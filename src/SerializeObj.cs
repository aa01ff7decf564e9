/*
 * Converts PanPokerDbStructure to and from UTF-8 JSON bytes with Json.NET, so ObjToByte output
 * round-trips through ByteToObj.
 */
using Newtonsoft.Json;
using System.Text;

namespace DaldeLia
{
    class SerializeObj
    {
        // Deserializar un objeto
        public PanPokerDbStructure ByteToObj(byte[] arr)
        {

            // Bytes holding the JSON text null yield null, and malformed JSON makes Json.NET
            // throw.
            return JsonConvert.DeserializeObject<PanPokerDbStructure>(System.Text.Encoding.UTF8.GetString(arr));
        }

        // Serializar un objeto
        public byte[] ObjToByte(PanPokerDbStructure data)
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));

        }
    }
}
