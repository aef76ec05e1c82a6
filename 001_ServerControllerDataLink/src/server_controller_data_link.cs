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

        /// <summary>
        /// Always returns true for any arguments, null included.
        /// </summary>
        public bool from_controller_to_here(string Cmd, string Param, Object[] v, int N)
        {
            return true;
        }

        /// <summary>
        /// Always returns true and leaves N as the caller passed it.
        /// </summary>
        public bool from_here_to_controller(string Cmd, string Param, Object[] v, ref int N)
        {
            return true;
        }

    }
}
