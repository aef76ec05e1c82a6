/*
 * Checks the license for this assembly. The constructor fills three 256-byte static buffers with
 * random bytes. It then passes them, with the path of the assembly's DLL in the web bin directory,
 * to the inherited first, and copies _company into the static company. Each public check first
 * compares the caller's name with AssemblyName and returns false or "0" on a mismatch. Otherwise
 * it hands the same buffers to an inherited routine.
 */
using System;
using System.IO;
using System.Reflection;
using IXRANEX;

namespace VmInformationCenter
{
    public sealed class VmApp : VmObject
    {
        public String AssemblyName;
        public VmApp()
        {
            AssemblyName = "";
            AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            String filename = System.Web.HttpRuntime.BinDirectory + Assembly.GetExecutingAssembly().GetName().Name + ".dll";
            System.Security.Cryptography.RandomNumberGenerator r = System.Security.Cryptography.RandomNumberGenerator.Create();
            r.GetBytes(b);
            r.GetBytes(p);
            r.GetBytes(q);
            first(filename, b, p, q);
            company = _company;
        }
        public bool CheckLicense(String name)
        {
            if (AssemblyName.CompareTo(name) != 0)      return false;
            return    Loop2(b, p, q);
        }
        public bool CheckLicenseStrict(String name)
        {
            if (AssemblyName.CompareTo(name) != 0)      return false;
            return Loop0(b, p, q);
        }
        public String ComputeAppletValue(String name)
        {
            if (AssemblyName.CompareTo(name) != 0)      return "0";
            return applet(b,p,q).ToString("F10");
        }
        public String Msg { get{ return company;} }
        /// <summary>
        /// These are static, so every VmApp instance shares them, and each constructor call refills
        /// them.
        /// </summary>
        static byte[] b = new byte[256];
        static byte[] p = new byte[256];
        static byte[] q = new byte[256];
        static String company = "";
    }    
}
