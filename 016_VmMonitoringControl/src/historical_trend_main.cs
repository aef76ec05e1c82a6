/*
 * Renders a historical trend chart as script variables. BindData checks the view password and
 * parses the I_O lines into IDs, colors and labels. create_js then reads each ID's samples over
 * the dt1..dt2 window, reduces them to at most 600 horizontal positions with a minimum and a
 * maximum each, and writes them and the axis settings into the public js string. Read1 and Read2
 * both return an array in three equal parts: positions, then minima, then maxima. GetPos maps
 * times onto positions.
 */
using System;
using System.Data;
using System.Xml;
using System.Data.OleDb;
using VmInformation;
using VmStorage;
using VmEvent;

namespace VmMonitoringControl
{

public class historical_trend_main : common0
{
	protected override void init_page()
	{
		set_date_dropdownlist("DA3", "DA2", "DA1", 15);
		set_date_dropdownlist("DB3", "DB2", "DB1", 15);
		set_date_dropdownlist("DC3", "DC2", "DC1", 15);
		set_date("DB3", "DB2", "DB1", DateTime.Now);

		// The window defaults to today: the start is inclusive at midnight today, and the end is
		// exclusive at midnight tomorrow.
		set_hidden_value("dt1", DateTime.Today.AddDays(0).ToString());
		set_hidden_value("dt2", DateTime.Today.AddDays(1).ToString());
		BindData();
	}

	protected override void BindData()
	{
		DataRow row = this.row;
		if (row == null)
			return;
		if (!match_pw(Request.QueryString["PW"], row["PWView"]))
			return;

		XmlDocument doc = get_xml_information(row);
		string param = GetItem(doc, "I_O");

		char[] split1 = "\n".ToCharArray();
		// Each line must be "id;color;label", and a line with fewer than two semicolons throws at
		// data[2].
		string[] lines = param.Trim().Length == 0 ? new string[0] : re_make_lines(param.Split(split1));
		string[] IDs = new string[lines.Length];
		string[] Colors = new string[lines.Length];
		string[] Items = new string[lines.Length];
		char[] split2 = ";".ToCharArray();
		for (int i = 0; i < lines.Length; i++)
		{
			string [] data = lines[i].Split(split2);
			IDs[i] = data[0];
			Colors[i] = data[1];
			Items[i] = data[2];
		}

		string title = (string)row["Title"];
		set_label("TL", title);
		// op 1 makes create_js use Read1 for every series.
		create_js(title, doc, IDs, Colors, 1);

		string line_text = "";
		for (int i = 0; i < lines.Length; i++)
		{
			// Substring(2) drops the first two characters of the color, so a color "0xFF0000"
			// gives the font color #FF0000. A color shorter than two characters throws.
			line_text += "<font color=#" + Colors[i].Substring(2) + ">" + (i+1).ToString() + " " + Items[i] + "</font><br>";
		}
		set_label("LineLabel", line_text);
	}
	protected void create_js(string group, XmlDocument doc, string[] IDs, string[] Colors, int op)
	{
		DateTime DT1 = DateTime.Parse(get_hidden_value("dt1"));
		DateTime	DT2 = DateTime.Parse(get_hidden_value("dt2"));
		// Y_1 and Y_2 fall back to 10 and -10 when missing or not integers, because the parse
		// exception is swallowed.
		int y1 = 10;
		try{	y1 = int.Parse(GetItem(doc, "Y_1"));	}
		catch(Exception){}
		int y2 = -10;
		try{	y2 = int.Parse(GetItem(doc, "Y_2"));	}
		catch(Exception){}
		string yf = GetItem(doc, "Y_F");
		string xf = GetItem(doc, "X_F");
		string xf2 = GetItem(doc, "X_2");
		string jss = "Flag=1;";

		// Every series is reduced to positions 0 through 599.
		int LPoints = 600;
		int k = IDs.Length;
		for(int j=0; j<k; j++)
		{
			double[] d;
			if (op == 1)
				d = Read1(GetItem(doc, "D_B"), IDs[j], DT1, DT2, LPoints);
			else
				d = Read2(GetItem(doc, "D_B"), IDs[j], DT1, DT2, LPoints);
			int n;
			if (d == null)
				n = 0;
			else
				n = d.Length/3;
			// Only the first series supplies x positions (xy0); later series are written as
			// min/max pairs that match their own positions, not these ones.
			if (j==0)
			{
				jss += "xy0='";
				for (int i=0; i<n; i++)
				{
					int tx = (int)d[i];
					if (i == 0)
						jss += tx.ToString();
					else
						jss += "," + tx.ToString();
				}
				jss += "';";
			}
			// Series j becomes xy(j+1) as min,max pairs with two decimals; for example, positions
			// with ranges 2..7 and 3..3 give "2.00,7.00,3.00,3.00".
			jss += "xy"+(j+1).ToString()+"='";
			int it = 1;
			for (int i=0; i<n; i++)
			{
				if (it==1)
					it = 0;
				else
					jss += ",";
				jss += d[i+n].ToString("F2") + "," + d[i+2*n].ToString("F2");
			}
			jss += "';";
		}
		jss+="DateTime='"+DT1.ToLongDateString()+"';";
		jss+="Lines="+k.ToString()+";";
		jss+="ymax="+y1+";";
		jss+="ymin="+y2+";";
		jss+="YFormat='"+yf+"';";

		// Ticks / 10^7 gives seconds. A window of exactly one day, 86400 seconds, still uses X_F;
		// anything longer uses X_2.
		long seconds = (DT2.Ticks - DT1.Ticks)/1000/10000;
		if (seconds <= 24*3600)
			jss+="XFormat='"+xf+"';";
		else
			jss+="XFormat='"+xf2+"';";

		// The literal 10000000000 is a long, so the whole expression is computed in long without
		// overflow. The result reads as the digits yyyyMMdd followed by six zeros.
		jss += "xmin="+(DT1.Year*10000000000+DT1.Month*100000000+DT1.Day*1000000).ToString()+";";
		jss += "xmax="+(DT2.Year*10000000000+DT2.Month*100000000+DT2.Day*1000000).ToString()+";";
		for(int j=0; j<k; j++)
			jss+="color"+j.ToString()+"="+Colors[j]+";";

		js="<Script>"+jss+"</Script>\n";
	}
	/// <summary>
	/// Empty until BindData reaches create_js, which replaces it with the whole script block.
	/// </summary>
	public string js = "";

	/// <summary>
	/// Reads one ID's rows in time order, keeping each timestamp in whole seconds and each value as
	/// a double. Any failure in parsing or querying leaves n at 0 and returns null. A first pass
	/// counts the runs of consecutive rows that share a position. A second pass writes each run's
	/// position, minimum and maximum. For example, positions 0,0,3 with values 5,2,7 give [0,3,
	/// 2,7, 5,7].
	/// </summary>
	private double[] Read1(string DB, string ID, DateTime DT1, DateTime DT2, int LPoints)
	{
		OleDbConnection cnn = GetCnn();
		string str = "select Date_Time, Data from " + DB;
		str += " Where ID=@p1";
		str += " AND Date_Time>=@p2 AND Date_Time<@p3";
		str += " ORDER BY Date_Time";
		OleDbCommand cmd = new OleDbCommand(str, cnn);
		OleDbParameter p1 = cmd.Parameters.Add("@p1",OleDbType.Integer);
		OleDbParameter p2 = cmd.Parameters.Add("@p2",OleDbType.Date);
		OleDbParameter p3 = cmd.Parameters.Add("@p3",OleDbType.Date);
		int n = 0;
		double[] D1 = null;
		try
		{
			p1.Value = int.Parse(ID);
			p2.Value = DT1;
			p3.Value = DT2;
			DataTable dt = GetTable(cmd);
			n = dt.Rows.Count;
			D1 = new double[2*n];
			for (int i=0; i<n; i++)
			{
				DateTime tx = (DateTime)dt.Rows[i][0];
				D1[i] = tx.Ticks/1000/10000;
				D1[n+i] = (double)dt.Rows[i][1];
			}
		}
		catch(Exception){
		}
		double[] r = null;
		if (n!=0)
		{
			// The count depends on ORDER BY Date_Time: rows that share a position must be
			// adjacent, or one position would be counted as several runs.
			int line = 1;
			int pos = GetPos((long)D1[0], DT1, DT2, LPoints);
			for (int i=1; i<n; i++)
			{
				int pos1 = GetPos((long)D1[i], DT1, DT2, LPoints);
				if (pos != pos1)
				{
					pos = pos1;
					line ++;
				}
			}
			r = new double[3*line];
			int pos2 = 0;
			double min = D1[n];
			double max = D1[n];
			pos = GetPos((long)D1[0], DT1, DT2, LPoints);
			for (int i=1; i<n; i++)
			{
				int pos1 = GetPos((long)D1[i], DT1, DT2, LPoints);
				if (pos != pos1)
				{
					r[pos2] = pos;
					r[line + pos2] = min;
					r[2*line + pos2] = max;
					min = D1[n+i];
					max = D1[n+i];
					pos = pos1;
					pos2 ++;
				}
				else
				{
					double v = D1[n+i];
					if (max < v) max = v;
					if (min > v) min = v;
				}
			}
			// The last run never meets a change of position inside the loop, so it is written
			// here.
			r[pos2] = pos;
			r[line + pos2] = min;
			r[2*line + pos2] = max;
		}
		return r;
	}
	/// <summary>
	/// Reduces samples like Read1, but takes each sample's minimum candidate from result column 1
	/// and its maximum candidate from column 2, and keeps them in separate thirds of D1.
	/// </summary>
	private double[] Read2(string DB, string name, DateTime DT1, DateTime DT2, int LPoints)
	{
		OleDbConnection cnn = GetCnn();
		string str = "select Date_Time, Data from " + DB;
		str += " Where ID=@p1";
		str += " AND Date_Time>=@p2 AND Date_Time<@p3";
		str += " ORDER BY Date_Time";
		OleDbCommand cmd = new OleDbCommand(str, cnn);
		OleDbParameter p1 = cmd.Parameters.Add("@p1",OleDbType.Integer);
		OleDbParameter p2 = cmd.Parameters.Add("@p2",OleDbType.Date);
		OleDbParameter p3 = cmd.Parameters.Add("@p3",OleDbType.Date);
		int n = 0;
		double[] D1 = null;
		try
		{
			p1.Value = int.Parse(this.ID);
			p2.Value = DT1;
			p3.Value = DT2;
			DataTable dt = GetTable(cmd);
			n = dt.Rows.Count;
			D1 = new double[3*n];
			for (int i=0; i<n; i++)
			{
				DateTime tx = (DateTime)dt.Rows[i][0];
				D1[i] = tx.Ticks/1000/10000;
				// In an unchecked context the Int16 value is reinterpreted as UInt16, so -1
				// becomes 65535.
				D1[n+i] = (UInt16)(Int16)dt.Rows[i][1];
				D1[2*n+i] = (UInt16)(Int16)dt.Rows[i][2];
			}
		}
		catch(Exception){
		}
		double[] r = null;
		if (n!=0)
		{
			int line = 1;
			int pos = GetPos((long)D1[0], DT1, DT2, LPoints);
			for (int i=1; i<n; i++)
			{
				int pos1 = GetPos((long)D1[i], DT1, DT2, LPoints);
				if (pos != pos1)
				{
					pos = pos1;
					line ++;
				}
			}
			r = new double[3*line];
			int pos2 = 0;
			double min = D1[n];
			double max = D1[2*n];
			pos = GetPos((long)D1[0], DT1, DT2, LPoints);
			for (int i=1; i<n; i++)
			{
				int pos1 = GetPos((long)D1[i], DT1, DT2, LPoints);
				if (pos != pos1)
				{
					r[pos2] = pos;
					r[line + pos2] = min;
					r[2*line + pos2] = max;
					min = D1[n+i];
					max = D1[2*n+i];
					pos = pos1;
					pos2 ++;
				}
				else
				{
					double v = D1[n+i];
					if (min > v) min = v;
					v = D1[2*n+i];
					if (max < v) max = v;
				}
			}
			r[pos2] = pos;
			r[line + pos2] = min;
			r[2*line + pos2] = max;
		}
		return r;
	}
	/// <summary>
	/// Maps a time in seconds linearly onto 0..Points-1 and clamps times outside the window. A
	/// zero-length window returns 0 instead of dividing by zero. For example, with a one-day
	/// window, t at 43200 seconds in gives s = 0.5 and position (int)(599 × 0.5) = 299.
	/// </summary>
	private int GetPos(long t, DateTime DT1, DateTime DT2, int Points)
	{
		long ut1 = DT1.Ticks/1000/10000;
		long ut2 = DT2.Ticks/1000/10000;
		if (ut1 == ut2)
			return 0;
		double s = (double)(t-ut1)/(ut2-ut1);
		if (s > 1) s = 1;
		if (s < 0) s = 0;
		return (int)((Points-1)*s);
	}
}
}
