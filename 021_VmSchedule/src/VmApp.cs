/*
 * Holds this assembly's licence state for the application: the constructor fills the three shared
 * 256-byte arrays B, P and Q with random bytes and passes them, with the path of this assembly's
 * DLL in the web bin folder, to first, then copies _company into company. IsLicensed and
 * HasFullLicense pass the same arrays to Loop2 and Loop0.
 */
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
namespace VmSchedule
{
	public sealed class VmApp : IXRANEX.VmObject
	{
		/// <summary>
		/// Static, so a new VmApp overwrites the bytes every instance reads.
		/// </summary>
		static byte[] B=new byte[256];
		static byte[] P=new byte[256];
		static byte[] Q=new byte[256];
		static string company="";
		public string AssemblyName;
		public VmApp()
		{
			AssemblyName="";
			
			AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;
			string FN=System.Web.HttpRuntime.BinDirectory+Assembly.GetExecutingAssembly().GetName().Name+".dll";

			RandomNumberGenerator R1=RandomNumberGenerator.Create();
			R1.GetBytes(B);
			R1.GetBytes(P);
			R1.GetBytes(Q);
			first(FN,B,P,Q);
			company=_company;
		}
		public bool IsLicensed(string name) 
		{ 
			// A name other than this assembly's name is refused without running any check.
			if (AssemblyName.CompareTo(name)!=0)
				return false;
			return Loop2(B,P,Q);		
		}
		public bool HasFullLicense(string name) 
		{ 
			if (AssemblyName.CompareTo(name)!=0)
				return false;
			return Loop0(B,P,Q);		
		}
		/// <summary>
		/// An empty value makes common0 show the trial script instead of the company text.
		/// </summary>
		public string Msg
		{
			get	{return company;}
		}
	}
}
