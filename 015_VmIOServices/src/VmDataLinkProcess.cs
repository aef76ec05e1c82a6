/*
 * Parses requests held in the bytes buffer, passes them through a server_controller_data_link and
 * writes replies back into the same buffer. Every method reads a username at offset 2 and a
 * password after it, and each string field spans its Int16 length value plus 3 bytes, which is how
 * the later offsets are computed. The get methods fetch values with from_here_to_controller and
 * encode them, and the put methods decode values and hand them to from_controller_to_here. Link
 * calls are made under a lock on DA, which serializes them across every object sharing that DA
 * instance.
 */
using System;
using System.Net.Sockets;
using System.Data.OleDb;
using System.Web;
using IXRANEX;
using ServerControllerDataLink;
namespace VmIOServices
{
    public class VmDataLinkProcess:lib0
    {
        public object DA;
        protected server_controller_data_link ul = new server_controller_data_link();
        /// <summary>
        /// Request and reply share this 10000-byte buffer, so a reply overwrites the request it
        /// answers.
        /// </summary>
        protected byte[] bytes = new byte[10000];
        public int get_dbdatas()
        {
            string username = BytesPickString(bytes, 2);
            // Worked offsets: a username of length 2 gives p_len 5, so the password starts at
            // offset 7.
            Int16 p_len = (Int16)(BitConverter.ToInt16(bytes, 2) + 3);
            string password = BytesPickString(bytes, 2 + p_len);
            object[] datas = new object[128];
            // Capacity offered to the link; on success len holds the number of values actually
            // returned, and each one is unboxed as a double.
            int len = 128;
            bool bret = false;
            lock (DA)
            {
                bret = ul.from_here_to_controller(username, password, datas, ref len);
            }
            if (bret)
            {
                double[] datasd = new double[len];
                for (int i = 0; i < len; i++) datasd[i] = (double)datas[i];
                // The reply puts the count at offset 2 and the doubles from offset 4; the return
                // value is the count, not a byte length, and 0 means failure.
                SetInt(bytes, 2, len);
                SetDouble(bytes, 4, datasd, len);
                return len;
            }
            else
                return 0;
        }
        public int put_dbdatas()
        {
            string username = BytesPickString(bytes, 2);
            Int16 p_len = (Int16)(BitConverter.ToInt16(bytes, 2) + 3);
            string password = BytesPickString(bytes, 2 + p_len);
            // da_len is the span of the password field; continuing the example, a password of
            // length 2 gives da_len 5, puts the value count at offset 12 and the first double at
            // 14.
            Int16 da_len = (Int16)(BitConverter.ToInt16(bytes, 2 + p_len) + 3);
            Int16 len = BitConverter.ToInt16(bytes, 2 + p_len + da_len);
            object[] datas = new object[len];
            for (int i = 0; i < len; i++) datas[i] = BitConverter.ToDouble(bytes, 2 + p_len + da_len + 2 + 8 * i);
            bool bret = false;
            lock (DA)
            {
                bret = ul.from_controller_to_here(username, password, datas, len);
            }
            if (bret)
                return 1;
            else
                return 0;
        }
        public int put_dbdatas16()
        {
            string username = BytesPickString(bytes, 2);
            Int16 p_len = (Int16)(BitConverter.ToInt16(bytes, 2) + 3);
            string password = BytesPickString(bytes, 2 + p_len);
            Int16 da_len = (Int16)(BitConverter.ToInt16(bytes, 2 + p_len) + 3);
            Int16 len = BitConverter.ToInt16(bytes, 2 + p_len + da_len);
            object[] datas = new object[len];
            // Same layout as put_dbdatas, but with two-byte unsigned values that are passed on
            // boxed as UInt16.
            for (int i = 0; i < len; i++) datas[i] = BitConverter.ToUInt16(bytes, 2 + p_len + da_len + 2 + 2 * i);
            bool bret = false;
            lock (DA)
            {
                bret = ul.from_controller_to_here(username, password, datas, len);
            }
            if (bret)
                return 1;
            else
                return 0;
        }
        public int get_dbdatas16()
        {
            string username = BytesPickString(bytes, 2);
            Int16 p_len = (Int16)(BitConverter.ToInt16(bytes, 2) + 3);
            string password = BytesPickString(bytes, 2 + p_len);
            object[] datas = new object[10000];
            // Offered capacity is the number of two-byte values that fit after a 4-byte header:
            // (10000 - 4) / 2 = 4998.
            int len = (bytes.Length - 4) / sizeof(UInt16);
            bool bret = false;
            lock (DA)
            {
                bret = ul.from_here_to_controller(username, password, datas, ref len);
            }
            if (bret)
            {
                int ic=0;
                // The reply holds the total byte length, the value count and then each value; for
                // 3 values the header and the return value are both 4 + 2 * 3 = 10.
                ic = SetInt(bytes, ic, 4 + sizeof(UInt16) * len);
				ic = SetInt(bytes, ic, len);
                for (int i = 0; i < len; i++)
				{
                    // Each returned object is unboxed as a double, and the cast to UInt16
                    // truncates any fraction.
                    UInt16 value=(UInt16)((double)datas[i]);
					ic = SetInt(bytes, ic, value);
				}
                return 4 + sizeof(UInt16) * len;
            }
            else
                return 0;
        }
        public int get_dbtext()
        {
            string username = BytesPickString(bytes, 2);
            Int16 p_len = (Int16)(BitConverter.ToInt16(bytes, 2) + 3);
            string password = BytesPickString(bytes, 2 + p_len);
            // Up to 1024 bytes are requested, and failure returns -1 rather than 0, so a
            // successful empty text can be told apart.
            int len = 1024;
            object[] datas = new object[200*1024];
            bool bret = false;
            lock (DA)
            {
                bret = ul.from_here_to_controller(username, password, datas, ref len);
            }
            if (bret)
            {
                byte[] datasd = new byte[len];
                for (int i = 0; i < len; i++) datasd[i] = (byte)datas[i];
                SetBytes(bytes, 2, datasd, len);
                return len;
            }
            else
                return -1;
        }
        public int put_dbtext()
        {
            string username = BytesPickString(bytes, 2);
            Int16 p_len = (Int16)(BitConverter.ToInt16(bytes, 2) + 3);
            string password = BytesPickString(bytes, 2 + p_len);
            Int16 da_len = (Int16)(BitConverter.ToInt16(bytes, 2 + p_len) + 3);
            string da = BytesPickString(bytes, 2 + p_len + da_len);
            // The third string field's length prefix sits at 2 + p_len + da_len, its bytes start
            // two bytes later, and len equals that prefix, so a prefix of 4 copies four bytes.
            Int16 db_len = (Int16)(BitConverter.ToInt16(bytes, 2 + p_len + da_len) + 3);
            int len = db_len - 3;
            object[] datas = new object[len];
            for (int i = 0; i < len; i++) datas[i] = bytes[2 + p_len + da_len + 2 + i];
            bool bret = false;
            lock (DA)
            {
                bret = ul.from_controller_to_here(username, password, datas, len);
            }
            if (bret)
                return 1;
            else
                return 0;
        }
    }
}
