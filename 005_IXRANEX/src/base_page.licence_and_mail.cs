namespace IXRANEX
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Net.Mail;

    /// <summary>
    /// Licence members that VmObject reads, and the mail sent for a discussion post.
    /// </summary>
    public partial class base_page
    {
	/// <summary>
	/// The licensed company; it stays "" unless a key file was accepted.
	/// </summary>
	protected string _company = "" ;

	/// <summary>
	/// A company name that needs no key file: none.
	/// </summary>
	protected string object_2005()
	{
	return "" ;
	}

	protected void object_2005( byte[] p, byte[] q )
	{
	}

	/// <summary>
	/// Mails a discussion post from and to the addresses in appSettings MailFrom and MailTo, the way
	/// web.config's mailSettings says.
	/// </summary>
	public static void send_email( string subject, string body )
	{
	string from = ConfigurationManager.AppSettings[ "MailFrom" ] ;
	string to = ConfigurationManager.AppSettings[ "MailTo" ] ;
	SmtpClient client = new SmtpClient() ;
	// Mono's SmtpClient does not read web.config's mailSettings itself: hand them on.
	System.Net.Configuration.SmtpSection smtp = ( System.Net.Configuration.SmtpSection ) ConfigurationManager.GetSection( "system.net/mailSettings/smtp" ) ;
	client.DeliveryMethod = smtp.DeliveryMethod ;
	client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation ;
	client.Send( from, to, subject, body ) ;
	}

	/// <summary>
	/// The sum of a column over all rows, each value read as a number; a missing column or an empty
	/// value counts as 0.
	/// </summary>
	protected double field_sum( DataTable dt, string column )
	{
	double sum = 0 ;
	if ( !dt.Columns.Contains( column ) ) return 0 ;
	foreach ( DataRow r in dt.Rows )
	    if ( r[ column ] != DBNull.Value && r[ column ].ToString() != "" ) sum += Convert.ToDouble( r[ column ] ) ;
	return sum ;
	}

	/// <summary>
	/// The first date of a dated list; base1 answers it with its get_first_date().
	/// </summary>
	protected virtual DateTime list_first_date()
	{
	return DateTime.Today ;
	}
    }
}
