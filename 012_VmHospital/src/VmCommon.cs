/*
 * Backs a set of ASP.NET pages for patient and bed-recording records kept in OLE DB tables, plus
 * an application object that checks the running assembly. The replay page reads a record's text
 * from the per-user table and picks out the name, bed and start-time fields. It then reads four
 * channels of bed data from a per-bed Jet database file and writes them, with the patient details,
 * into a JavaScript block held in its js field. On postback, hidden fields carry a time window (an
 * offset and a width in seconds from the start time) that the client pans and zooms. The recording
 * pages insert or update rows in the table named by the second ';'-separated part of the user
 * name, and refuse a title already used by another row.
 */
using System;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRANEX;
namespace VmHospital {
    //=================================================================
    public sealed class VmApp : VmObject
    {
        /// <summary>
        /// Records the assembly name and fills the three static 256-byte arrays with random bytes.
        /// It then passes them, with the path of this assembly's DLL in the bin directory, to
        /// first, and copies _company into the static company. Because the arrays and company are
        /// static, each new VmApp replaces them for every instance.
        /// </summary>
        public VmApp() {
            AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            string sFile=System.Web.HttpRuntime.BinDirectory +
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".dll";
            System.Random R = new System.Random();
            R.NextBytes(b);
            R.NextBytes(p);
            R.NextBytes(q);
            first(sFile, b, p, q);
            company = _company;
        }

        /// <summary>
        /// Returns false unless name equals AssemblyName under String.CompareTo, which is a
        /// culture-sensitive comparison. Otherwise it returns Loop2 over the same static arrays
        /// that were last handed to first.
        /// </summary>
        public bool ValidateAssembly(string name){
            if (AssemblyName.CompareTo(name)!=0) return false; 
            return Loop2(b, p, q);
        }
        /// <summary>
        /// Returns the static company, which stays empty until a VmApp has been constructed.
        /// </summary>
        public String Msg { get { return company; } }

        public string AssemblyName = "";
        static byte[] b = new byte[256];
        static byte[] p = new byte[256];
        static byte[] q = new byte[256];
        static string company = "";
    }
    //=================================================================
    public class replay_toolbar : common
    {
        /// <summary>
        /// Stays empty until BindData assigns the script block built for this request.
        /// </summary>
        public string js="";
        protected void Page_Load(Object sender,System.EventArgs e)
        {
            // On the first load, a false CheckLicense ends the page before anything is bound.
            // Postbacks skip this check.
            if(!IsPostBack && !CheckLicense()) return;
            
            string sGivenNames="";
            string sSurname="";
            string sBed="";
            string sStartTime="", sEndTime="";
            string HealthCareNo="";
            
            // LeftT and TB carry the window state between postbacks: LeftT is the window's start
            // offset and TB its width, both in seconds from the start time.
            HtmlInputHidden h0=(HtmlInputHidden)FindControl("LeftT");
            HtmlInputHidden h1=(HtmlInputHidden)FindControl("TB");
            HtmlInputHidden pn=(HtmlInputHidden)FindControl("PatientName");
            HtmlInputHidden pc=(HtmlInputHidden)FindControl("PatientID");
            HtmlInputHidden st=(HtmlInputHidden)FindControl("StartTime");
            HtmlInputHidden et=(HtmlInputHidden)FindControl("EndTime");
            HtmlInputHidden bd=(HtmlInputHidden)FindControl("Bed");
            
            if(!IsPostBack)
            {
                // The query-string ID is used both as the @ID value and as the health care number
                // shown on the page.
                string ID = Request.QueryString["ID"];
                HealthCareNo = ID;
                OleDbConnection myCnn=new OleDbConnection( (string)Application["VmInformationCenterDB"]);
                // The table name is the second part of the user name split on ';'. A name with no
                // ';' makes the index throw.
                string sTable="["+User.Identity.Name.Split(';')[1]+"]";
                OleDbCommand myCmd=new OleDbCommand("select Information from " + sTable + " Where ID=@ID", myCnn);
                // A string is assigned to an Integer parameter, so the conversion happens when the
                // command runs.
                myCmd.Parameters.Add("@ID",OleDbType.Integer).Value=ID;
                System.Data.DataTable myTable =GetTable(myCmd);
                if(myTable.Rows.Count>0)
                {
                    string Information = "";
                    try {
			    // A DBNull or non-string column makes the cast throw. The empty catch then leaves
			    // Information empty, so no fields are found.
			    Information = System.Web.HttpUtility.HtmlDecode((string)myTable.Rows[0]["Information"]);
                    }
                    catch(Exception e1){
                    }
                    // Turning CRLF into CR lets a single split on CR give one entry per line,
                    // whether the text used CRLF or bare CR line endings.
                    string t=Information.Replace ("\r\n", "\r");
                    String [] s=t.Split ('\r');
                    // When a line yields a non-empty name and the next line a non-empty value, the
                    // extra i++ consumes the value line so it is not read as a name. Names that
                    // match no case are skipped the same way. For example, the lines "Bed" and "3"
                    // set sBed to "3", and scanning resumes after "3".
                    for(int i=0; i<s.Length; i++) {
                        string sName=GetName(s[i]);

                        if(sName.Length > 0){
                            string sValue=GetValue(s,i+1);
                            if(sValue.Length>0){
                                i++;
                            
                                switch(sName){
                                    case "Surname": sSurname=sValue; break;
                                    case "Given Names": sGivenNames=sValue; break;
                                    case "Start Time": sStartTime=sValue; break;
                                    case "End Time": sEndTime=sValue; break;
                                    case "Bed": sBed=sValue; break;
                                }
                            }
                        }
                    }
                }
                // Given names come before the surname. With both empty, the result is a single
                // space.
                string SurNameGivenName=sGivenNames+" "+sSurname;

                ((HtmlInputControl)pn).Value=SurNameGivenName;
                ((HtmlInputControl)pc).Value=HealthCareNo;
                ((HtmlInputControl)st).Value=sStartTime;
                ((HtmlInputControl)et).Value=sEndTime;
                ((HtmlInputControl)bd).Value=sBed;
                // If parsing fails, dt0 stays DateTime.MinValue and the window starts from that
                // value.
                DateTime dt0;
                DateTime.TryParse(sStartTime, out dt0);
                ((HtmlInputControl)h0).Value="0";
                ((HtmlInputControl)h1).Value="86400";
                // The first view shows one full day: offset 0, width 86400, and scale index 4,
                // which is the one-day width in the postback branch.
                DateTime xmin=dt0;
                DateTime xmax=dt0.AddDays(1);
                BindData(SurNameGivenName, HealthCareNo, sBed, dt0, xmin, xmax, 4);
            }
            else
            {
                // Restores the details from the hidden fields. The end time is not read back
                // because the window is rebuilt from the offset and width.
                string SurNameGivenName=((HtmlInputControl)pn).Value;
                HealthCareNo=((HtmlInputControl)pc).Value;
                sStartTime=((HtmlInputControl)st).Value;
                sBed=((HtmlInputControl)bd).Value;
                DateTime dt0;
                DateTime.TryParse(sStartTime, out dt0);
                
                HtmlInputHidden hv1=(HtmlInputHidden)FindControl("HV1");
                HtmlInputHidden h2=(HtmlInputHidden)FindControl("HV2");
                HtmlInputHidden h3=(HtmlInputHidden)FindControl("HV3");
                // HV1, HV2 and HV3 are filled on the client. int.Parse throws if any of them, or
                // LeftT or TB, is empty or not a number. v1 is used as a position across Width, v2
                // as a command code and v3 as a scale index.
                int v1=int.Parse(((HtmlInputControl)hv1).Value);
                int v2=int.Parse(((HtmlInputControl)h2).Value);
                int v3=int.Parse(((HtmlInputControl)h3).Value);
                int v4=int.Parse(((HtmlInputControl)h0).Value);
                int v5=int.Parse(((HtmlInputControl)h1).Value);
                int Width=600;
                int v4x=v4;
                int v5x=86400;
                // v3 selects the new width in seconds: 0→600, 1→1800, 2→3600, 3→43200. Index 4 and
                // any other value give 86400.
                if(v3==0) v5x=600;
                else if(v3==1) v5x=1800;
                else if(v3==2) v5x=3600;
                else if(v3==3) v5x=43200;
                else if(v3==4) v5x=86400;

                // Keeps the time under position v1 fixed while the width changes. Example: v4=0,
                // v5=86400, v5x=3600, v1=300 gives 0+82800*300/600=41400. Position 300 then lies
                // at 41400+1800=43200 in the new window, the same as 0+86400*300/600 in the old
                // one.
                v4x=v4+(v5-v5x)*v1/Width;
                // v2=0 keeps the zoom result. Codes 101/102/103 move back by half the old width,
                // by the full old width, or to offset 0. Code 200 centres the old width on v1.
                // Codes 301/302/303 move forward by half, by the full width, or to 86400 minus the
                // old width. Other codes also keep the zoom result.
                if(v2==0){
                }
                else if(v2<200){
                    if(v2==101) v4x=v4-v5/2;
                    if(v2==102) v4x=v4-v5;
                    if(v2==103) v4x=0;
                }
                else if(v2==200){
                    // Example: v4=0, v5=86400, v1=150 gives 21600-43200=-21600. No clamping is
                    // applied, so offsets can fall below 0 or pass 86400.
                    v4x=v4+v5*v1/Width-v5/2;
                }
                else if(v2<400){
                    if(v2==301) v4x=v4+v5/2;
                    if(v2==302) v4x=v4+v5;
                    if(v2==303) v4x=86400-v5;
                }
                // The end offset is start plus the new width. Both values go back into the hidden
                // fields for the next postback and are then turned into times relative to dt0.
                int v5xx=v4x+v5x;
                ((HtmlInputControl)h0).Value=v4x.ToString();
                ((HtmlInputControl)h1).Value=v5x.ToString();
                
                
                DateTime xmin=dt0.AddSeconds(v4x);
                DateTime xmax=dt0.AddSeconds(v5xx);

                BindData(SurNameGivenName, HealthCareNo,sBed,dt0,xmin,xmax, v3);
            }
        }

        /// <summary>
        /// Builds JavaScript assignments for StartTime, PatientName, PatientID, xmin and xmax, then
        /// xy0 to xy4 from four channels. The channel row IDs are TB, 10+TB, 20+TB and 30+TB, so
        /// the scale index also chooses the stored series; for example, TB=2 reads IDs 2, 12, 22
        /// and 32.
        /// </summary>
        void BindData(string PatientName,string PatientID,string Bed,DateTime dt0,DateTime dt1,DateTime dt2,int TB){
            int[] cc1=new int[]{0+TB, 10+TB, 20+TB, 30+TB};
            string appPath=System.Web.HttpRuntime.AppDomainAppPath;
            int nBed;
            // A Bed value that is not a number parses to 0, which selects HospitalBed0.config.
            int.TryParse(Bed, out nBed);
            string CP = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+appPath+
                "db/HospitalBed"+nBed+".config";
            string S="";
            
            S+="StartTime='"+dt0.ToLongDateString()+"';";
            S+="PatientName='"+JsString(PatientName)+"';";
            S+="PatientID='"+JsString(PatientID)+"';";
            // Packs the time as the digits yyyyMMddHHmmss. For example, 09:05:07 on day D of month
            // M in year Y gives Y*10^10+M*10^8+D*10^6+90507.
            S+="xmin="+(dt1.Year*10000000000L+dt1.Month*100000000L+dt1.Day*1000000L+dt1.Hour*10000L+dt1.Minute*100L+dt1.Second).ToString()+";";
            S+="xmax="+(dt2.Year*10000000000L+dt2.Month*100000000L+dt2.Day*1000000L+dt2.Hour*10000L+dt2.Minute*100L+dt2.Second).ToString()+";";
            
            // 600 buckets, the same as Width in the postback branch, so one bucket maps to one
            // position unit.
            int LPoints=600;
            for (int cs=0; cs<4; cs++) 
            {
                // Read2 returns null when the query fails or finds no rows. rows is then 0 and
                // each list is written as an empty string.
                double[] data=Read2(CP, cc1[cs], dt1, dt2, LPoints);
                long rows;
                if (data==null) rows=0;
                else rows=data.Length/3;
                long a1;
                if (cs == 0) 
                {
                    // xy0 lists the bucket positions of the first channel only. The other channels
                    // write no positions of their own.
                    S+="xy0='";
                    for (a1=0; a1<rows; a1++) 
                    {
                        long tm=(long)data[a1];
                        if (a1 == 0) S+=tm.ToString();
                        else S=S+","+tm.ToString();
                    }
                    S+="';";
                }
                // Each xyN is a flat list of "low,high" pairs, one pair per bucket, rounded to
                // whole numbers with F0.
                S=S+"xy"+(cs+1).ToString()+"='";
                long firstItem=1;
                for (a1=0; a1<rows; a1++) 
                {
                    if (firstItem == 1) firstItem=0;
                    else S+=",";
                    S=S+data[rows + a1].ToString("F0")+","+data[2*rows + a1].ToString("F0");
                }
                S += "';";
            }

            // All assignments are wrapped in a single script element.
            js="<Script>"+S+"</Script>\n";
        }

        /// <summary>
        /// Queries rows for ID with DT1 &lt;= Date_Time &lt; DT2, in time order, into one array of
        /// three blocks: seconds, low values and high values. It then merges rows that fall in the
        /// same one of LPoints buckets, keeping the smallest low and the largest high. The result
        /// uses the same three-block layout, with bucket positions in place of seconds, or is null
        /// when there are no rows.
        /// </summary>
        public double[] Read2(string cnn,int ID, DateTime DT1,DateTime DT2,int LPoints)
        {
            string CmdTxt="select Date_Time, DataL, DataH from VM_Data2";
            CmdTxt += " Where ID=@p1";
            CmdTxt += " AND Date_Time>=@p2 AND Date_Time<@p3";
            CmdTxt += " ORDER BY Date_Time";

            OleDbConnection myConnection=new OleDbConnection(cnn);
            OleDbCommand sqlCmd=new OleDbCommand(CmdTxt, myConnection);
            
            OleDbParameter p1 = sqlCmd.Parameters.Add("@p1",OleDbType.SmallInt);
            OleDbParameter p2 = sqlCmd.Parameters.Add("@p2",OleDbType.Date);
            OleDbParameter p3 = sqlCmd.Parameters.Add("@p3",OleDbType.Date);
                        
            int Rows=0;
            double[] Data=null;
            try
            {
                p1.Value=ID;
                p2.Value=DT1;
                p3.Value=DT2;
                System.Data.DataTable Table=GetTable(sqlCmd);
                Rows=Table.Rows.Count;
                Data=new double[3*Rows];
                for(int i=0;i<Rows;i++){
                    DateTime t=(DateTime)Table.Rows[i][0];
                    // Ticks are 100 ns, so dividing by 1000 and then by 10000 gives whole seconds
                    // since the start of year 1.
                    Data[i]=t.Ticks/1000/10000;
                    // Each column is unboxed as a short and then reinterpreted as unsigned, so a
                    // stored -1 becomes 65535.
                    Data[Rows+i]=(ushort)(short)Table.Rows[i][1];
                    Data[2*Rows+i]=(ushort)(short)Table.Rows[i][2];
                }

            }
            catch(Exception E)
            {
            }

            double[] Data2=null;
            // Rows are in time order and GetPos never decreases as time grows, so equal positions
            // sit next to each other. Counting the changes therefore gives the number of buckets,
            // pmax.
            if(Rows!=0){
                int pmax=1;
                int pos=GetPos((long)Data[0],DT1,DT2,LPoints);
                for(int i=1;i<Rows;i++){
                    int pos2=GetPos((long)Data[i],DT1,DT2,LPoints);
                    if(pos!=pos2){
                        pos=pos2;
                        pmax++;
                    }
                }
                Data2=new double[3*pmax];

                int n=0;
                // Keeps a running low minimum and high maximum, writes them out whenever the
                // position changes, and writes the last bucket after the loop. Example: positions
                // 0,0,1 with lows 5,3,7 and highs 9,12,8 give positions [0,1], lows [3,7] and
                // highs [12,8].
                double minL=Data[Rows];
                double maxH=Data[2*Rows];
                pos=GetPos((long)Data[0],DT1,DT2,LPoints);
                for(int i=1;i<Rows;i++){
                    int pos2=GetPos((long)Data[i],DT1,DT2,LPoints);
                    if(pos!=pos2){
                        Data2[n]=pos;
                        Data2[pmax+n]=minL;
                        Data2[2*pmax+n]=maxH;
                        minL=Data[Rows+i];
                        maxH=Data[2*Rows+i];
                        pos=pos2;
                        n++;
                    }
                    else{
                        double v=Data[Rows+i];
                        if(minL>v) minL=v;
                        v=Data[2*Rows+i];
                        if(maxH<v) maxH=v;
                    }
                }
                Data2[n]=pos;
                Data2[pmax+n]=minL;
                Data2[2*pmax+n]=maxH;
            }
            return Data2;
        }

        private static string JsString(string s){
            if (s == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            foreach (char c in s) {
                if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Maps t (in seconds) linearly from the window onto 0..Points-1, clamped at both ends.
        /// Example: in a 3600-second window, t=1800 seconds after the start with Points=600 gives
        /// k=0.5 and (int)(599*0.5)=299. A zero-length window returns 0.
        /// </summary>
        private int GetPos(long t,DateTime DT1,DateTime DT2,int Points){
            long xmin=DT1.Ticks/1000/10000;
            long xmax=DT2.Ticks/1000/10000;
            if(xmin==xmax) return 0;
            double k=(1.0*(t-xmin))/(xmax-xmin);
            if(k>1) k=1;
            if(k<0) k=0;
            return (int)((Points-1)*k);
        }
    }
    /// <summary>
    /// Passes the first load to Add_Load and each submit to OnAdd, both inherited from common.
    /// </summary>
    public class add : common
    {
        protected void Page_Load(Object sender,System.EventArgs e)
        {
            if(!IsPostBack) Add_Load();
        }

        public void OnSubmit(Object sender, System.EventArgs e)
        {
            OnAdd();
        }
    }
    //=================================================================
    public class modify : common
    {
        /// <summary>
        /// Passes the first load to Modify_Load and each submit to OnModify from common.
        /// </summary>
        protected void Page_Load(Object sender,System.EventArgs e)
        {
            if(!IsPostBack) Modify_Load();
        }

        public void OnSubmit(Object sender, System.EventArgs e)
        {
            OnModify();
        }
    }
    //=================================================================
    public class detail : common
    {
        /// <summary>
        /// Passes the first load to Detail_Load from common.
        /// </summary>
        protected void Page_Load(Object sender,System.EventArgs e)
        {
            if(!IsPostBack) Detail_Load();
        }
    }
    //=================================================================
    //=================================================================
    public class recording : common
    {
        /// <summary>
        /// The field is set again on each request, so postbacks and failed checks emit
        /// Controller=0.
        /// </summary>
        public string js="<Script type=text/javascript>Controller=0</Script>\n";
        protected void Page_Load(Object sender,System.EventArgs e)
        {
            if(!IsPostBack){
                // Both checks must pass before GetInfo runs. Its result is shown in label TL and
                // written into the script as the Controller value.
                if(!CheckLinkAccess())return;
                if(!CheckLicense())return;
                string id=GetInfo();
                Label L = (Label)FindControl("TL");
                L.Text = id;
                js = "<Script type=text/javascript>Controller="+id+"</Script>\n";
            }
        }
    }
    //=================================================================
    public class recording_add : common
    {
        protected void Page_Load(Object sender,System.EventArgs e)
        {
            if(!IsPostBack){
                DropDownList Bed=(DropDownList)FindControl("Bed");
                // Fills the Bed list through NumList with the bounds 1 and 8.
                NumList(Bed, 1, 8);
            }
        }

        public void OnSubmit(Object sender, System.EventArgs e)
        {
            TextBox Title = (TextBox)FindControl("Title");
            TextBox Keyword = (TextBox)FindControl("Keyword");
            DropDownList Bed = (DropDownList)FindControl("Bed");
            Label Msg = (Label)FindControl("Msg");

        	OleDbConnection myCnn=new OleDbConnection((string)Application["VmInformationCenterDB"]);
            string sTable = "[" + User.Identity.Name.Split(';')[1] + "]";
            // The title is HTML-encoded before both the duplicate check and the insert, so the
            // comparison uses the same encoded form that is stored.
            if (tb_existed("select Title from " + sTable + " Where Title=@txt",
                System.Web.HttpUtility.HtmlEncode(Title.Text)) == true) 
                Msg.Text = "The title is existed in the database.";
            else 
            {
                // New rows start with Visit set to 0. The Information column stores only the
                // selected bed number.
                string CmdTxt =	"insert into " + sTable + 
                    "([DateTime], Author,Title,Keyword,Link,Information,Visit) " +
                    "values (@DateTime, @Author, @Title,@Keyword,@Link,@Information,0)";
                myCnn.Open();
                
                OleDbCommand sqlCmd=new OleDbCommand(CmdTxt, myCnn);
            
                // OLE DB binds parameters by position, not by name, so the order they are added
                // must match the placeholder order in CmdTxt.
                OleDbParameter p1 = sqlCmd.Parameters.Add("@DateTime",OleDbType.Date);
                OleDbParameter p2 = sqlCmd.Parameters.Add("@Author",OleDbType.BSTR);
                OleDbParameter p3 = sqlCmd.Parameters.Add("@Title",OleDbType.BSTR);
                OleDbParameter p4 = sqlCmd.Parameters.Add("@Keyword",OleDbType.BSTR);
                OleDbParameter p5 = sqlCmd.Parameters.Add("@Link",OleDbType.BSTR);
                OleDbParameter p6 = sqlCmd.Parameters.Add("@Information",OleDbType.BSTR);
                p1.Value=System.DateTime.Now;
                // Author is the first ';'-separated part of the user name.
                p2.Value=User.Identity.Name.Split(';')[0];
                p3.Value=System.Web.HttpUtility.HtmlEncode(Title.Text);
                p4.Value=System.Web.HttpUtility.HtmlEncode(Keyword.Text);
                // A missing Link query value is stored as DBNull.
                p5.Value=(object)Request.QueryString["Link"] ?? DBNull.Value;
                p6.Value=Bed.SelectedValue;
                sqlCmd.ExecuteNonQuery();
                myCnn.Close();
                Msg.Text = "Successfully added.";
            }
        }
    }
    public class recording_modify : common
    {
        /// <summary>
        /// Loads Title, Keyword and Information into the controls. Each one has its own try block,
        /// so a null column leaves only that control unset.
        /// </summary>
        protected void Page_Load(Object sender,System.EventArgs e)
        {
            if(!IsPostBack){
                TextBox Title = (TextBox)FindControl("Title");
                TextBox Keyword = (TextBox)FindControl("Keyword");
                DropDownList Bed = (DropDownList)FindControl("Bed");
                NumList(Bed, 1, 8);
                
                string ID = Request.QueryString["ID"];

                OleDbConnection myCnn=new OleDbConnection((string)Application["VmInformationCenterDB"]);
                string sTable="["+User.Identity.Name.Split(';')[1]+"]";
                OleDbCommand myCmd=new OleDbCommand("select Title,Keyword,Information from " + sTable + " Where ID=@ID", myCnn);
                myCmd.Parameters.Add("@ID",OleDbType.Integer).Value=ID;
                System.Data.DataTable myTable=GetTable(myCmd);
                if(myTable.Rows.Count>0){
                    string sBed="";
                    try {
                        Title.Text = System.Web.HttpUtility.HtmlDecode((string)myTable.Rows[0]["Title"]);
                    }
                    catch(Exception e1){
                    }
                    try{
                        Keyword.Text = System.Web.HttpUtility.HtmlDecode((string)myTable.Rows[0]["Keyword"]);
                    }
                    catch(Exception e1){
                    }
                    try {
                        sBed = System.Web.HttpUtility.HtmlDecode((string)myTable.Rows[0]["Information"]);
                    }
                    catch(Exception e1){
                    }
                    // Setting SelectedValue to a stored value that is not among the list items
                    // throws ArgumentOutOfRangeException.
                    if(sBed.Length>0) Bed.SelectedValue=sBed;
                }
            }
        }

        public void OnSubmit(Object sender, System.EventArgs e)
        {
            TextBox Title = (TextBox)FindControl("Title");
            TextBox Keyword = (TextBox)FindControl("Keyword");
            DropDownList Bed = (DropDownList)FindControl("Bed");
            Label Msg = (Label)FindControl("Msg");

            string ID = Request.QueryString["ID"];
            int nID;
            // An ID that is missing or not a number parses to 0, and 0 is then used in both the
            // duplicate check and the update.
            int.TryParse(ID, out nID);

            OleDbConnection myCnn=new OleDbConnection((string)Application["VmInformationCenterDB"]);
            string sTable="["+User.Identity.Name.Split(';')[1]+"]";
            // The check excludes this row's own ID, so keeping the same title is allowed.
            if(tb_existed("select Title from " + sTable + " Where Title=@txt AND ID<>"+nID,System.Web.HttpUtility.HtmlEncode(Title.Text)))
                Msg.Text = "The title is existed in the database.";
            else
            {
                // Every save also resets DateTime to now and Author to the current user.
                string CmdTxt =	"update " + sTable +
                    " set [DateTime]=@DateTime,Author=@Author,Title=@Title,Keyword=@Keyword,"+
                    "Link=@Link,Information=@Information where ID="+nID;
                myCnn.Open();

                OleDbCommand sqlCmd=new OleDbCommand(CmdTxt, myCnn);
            
                OleDbParameter p1 = sqlCmd.Parameters.Add("@DateTime",OleDbType.Date);
                OleDbParameter p2 = sqlCmd.Parameters.Add("@Author",OleDbType.BSTR);
                OleDbParameter p3 = sqlCmd.Parameters.Add("@Title",OleDbType.BSTR);
                OleDbParameter p4 = sqlCmd.Parameters.Add("@Keyword",OleDbType.BSTR);
                OleDbParameter p5 = sqlCmd.Parameters.Add("@Link",OleDbType.BSTR);
                OleDbParameter p6 = sqlCmd.Parameters.Add("@Information",OleDbType.BSTR);

                p1.Value=System.DateTime.Now;
                p2.Value=User.Identity.Name.Split(';')[0];
                p3.Value=System.Web.HttpUtility.HtmlEncode(Title.Text);
                p4.Value=System.Web.HttpUtility.HtmlEncode(Keyword.Text);
                p5.Value=(object)Request.QueryString["Link"] ?? DBNull.Value;
                p6.Value=Bed.SelectedValue;
                sqlCmd.ExecuteNonQuery();
                myCnn.Close();
                Msg.Text = "Successfully modified.";

                HtmlInputHidden hStep=(HtmlInputHidden)FindControl("step");
                int nStep=int.Parse(hStep.Value);
                // Adds one to the hidden step counter after each successful save. int.Parse throws
                // if the field is empty.
                hStep.Value=(nStep+1).ToString();
            }
        }
    }
}//end
