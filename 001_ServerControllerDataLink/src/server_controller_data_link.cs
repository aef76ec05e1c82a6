using System;

namespace ServerControllerDataLink
{
    public class server_controller_data_link
    {
        public  server_controller_data_link()
        {

        }

        ~server_controller_data_link()
        {

        }

        // What a controller put under (Cmd, Param); the callers hold lock(DA) around every call.
        static System.Collections.Generic.Dictionary<string, Object[]> store = new System.Collections.Generic.Dictionary<string, Object[]>();

        /// <summary>
        /// Keeps the N values under (Cmd, Param): bytes (66) as bytes, doubles (62) and UInt16 (63) as doubles.
        /// </summary>
        public bool from_controller_to_here(string Cmd, string Param, Object[] v, int N)
        {
            Object[] d = new Object[N];
            for (int i = 0; i < N; i++) d[i] = v[i] is byte ? v[i] : Convert.ToDouble(v[i]);
            store[Cmd + "\0" + Param] = d;
            return true;
        }

        /// <summary>
        /// Fills v with at most N values kept under (Cmd, Param) and sets N; false when none were put.
        /// </summary>
        public bool from_here_to_controller(string Cmd, string Param, Object[] v, ref int N)
        {
            Object[] d;
            if (!store.TryGetValue(Cmd + "\0" + Param, out d)) return false;
            N = Math.Min(N, d.Length);
            Array.Copy(d, v, N);
            return true;
        }

    }
}
