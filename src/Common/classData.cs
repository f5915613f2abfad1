/*
 * Holds one data record: a direction label that defaults to "recv", a source string, and raw
 * bytes.
 */
namespace X_SerialPort_NET.Common
{    
    public class classData
    {
        public string dataType = "recv";
        public string source = "";
        public byte[] data;
        public classData(){
        }
    }
}
