using System;
using System.Data;
using System.Data.OleDb;

namespace IXRANEX
{

    /// <summary>
    /// Data access on a connection that the caller hands in; each helper opens what it needs and
    /// leaves the connection closed again.
    /// </summary>
    public partial class base_page
    {
	/// <summary>
	/// The first column of the first row; null when there is no row.
	/// </summary>
	protected object get_db_object( string sql, OleDbConnection cnn )
	{
	OleDbCommand cmd = new OleDbCommand( sql, cnn ) ;
	cnn.Open() ;
	try { return cmd.ExecuteScalar() ; }
	finally { cnn.Close() ; }
	}

	protected DataTable GetTable( string sql, OleDbConnection cnn )
	{
	return GetTable( new OleDbCommand( sql, cnn ) ) ;
	}

	/// <summary>
	/// Binds dt1 and dt2 to the ? marks outside quoted text, as many as the SQL holds.
	/// </summary>
	protected DataTable GetTable( string sql, DateTime dt1, DateTime dt2, OleDbConnection cnn )
	{
	OleDbCommand cmd = new OleDbCommand( sql, cnn ) ;
	int marks = 0 ;
	bool quoted = false ;
	foreach ( char c in sql )
	    {
	    if ( c == '\'' ) quoted = !quoted ;
	    else if ( c == '?' && !quoted ) marks++ ;
	    }
	if ( marks > 0 ) cmd.Parameters.Add( "", OleDbType.Date ).Value = dt1 ;
	if ( marks > 1 ) cmd.Parameters.Add( "", OleDbType.Date ).Value = dt2 ;
	return GetTable( cmd ) ;
	}

	protected DataTable GetTable( OleDbCommand cmd )
	{
	DataTable dt = new DataTable() ;
	new OleDbDataAdapter( cmd ).Fill( dt ) ;
	return dt ;
	}

	protected bool tb_existed( OleDbCommand cmd )
	{
	cmd.Connection.Open() ;
	try {
	    OleDbDataReader reader = cmd.ExecuteReader() ;
	    bool found = reader.Read() ;
	    reader.Close() ;
	    return found ;
	    }
	finally { cmd.Connection.Close() ; }
	}

	/// <summary>
	/// A new, unopened connection on every call; every user shares the application's database.
	/// </summary>
	protected OleDbConnection GetCnn0( string username )
	{
	return new OleDbConnection( (string) Application[ "VmInformationCenterDB" ] ) ;
	}
    }
}
