using Newtonsoft.Json;
using System.Text;

namespace DaldeLia
{
    class SerializeObj
    {
        // Deserializar un objeto
        public PanPokerDbStructure ByteToObj(byte[] arr)
        {

            var type_data = JsonConvert.DeserializeObject<PanPokerDbStructure>(System.Text.Encoding.UTF8.GetString(arr));
            return type_data;
        }

        // Serializar un objeto
        public byte[] ObjToByte(PanPokerDbStructure data)
        {
            var jsonString = JsonConvert.SerializeObject(data);
            return System.Text.Encoding.UTF8.GetBytes(jsonString);

        }
    }
}
