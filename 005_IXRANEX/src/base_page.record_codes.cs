/*
 * Makes the base page a Page subclass and gives it named integer codes, grouped under short
 * prefixes, that let code tell record kinds apart. Apart from codes 50 to 52, SCI_DATA (500) and
 * the two DB codes, each prefix owns its own block of 100, starting at 100100 and rising by 100
 * per group through 102300. Within a block, entries sit at low offsets 00 to 05 and high offsets
 * 50 to 58. No two codes shown here share a value. Because the members are const, their values are
 * compiled into each place that reads them, so changing one means rebuilding that code.
 */
namespace IXRANEX
{
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


    /// <summary>
    /// Shared base page holding the numeric record-type codes; every page derives from it through
    /// base0, so a value changed here changes it everywhere.
    /// </summary>
    public partial class base_page : System.Web.UI.Page
    {
	/// <summary>
	/// These three small codes sit outside the 100100-based blocks.
	/// </summary>
	protected const int SYS_0051 = 51 ;
	protected const int INF_DRLS = 50 ;
	protected const int LINK_DATA = 52 ;

// BSF 
protected const int BSF_RECV = 100100 ;  
/// <summary>
/// This block uses offsets 00 to 05 for the first six entries and 50 to 58 for the rest.
/// </summary>
protected const int BSF_PAYM = 100101 ;  
protected const int BSF_DEPR = 100102 ;  
protected const int BSF_Sales_Adjustment = 100103 ;  
protected const int BSF_Purchases_Adjustment = 100104 ;  
protected const int BSF_PAYGW = 100105 ;
protected const int BSF_PYLS = 100150 ;  
protected const int BSF_PMLS = 100151 ;  
protected const int BSF_TXRL = 100152 ;  
protected const int BSF_RCLS = 100153 ;  
protected const int BSF_INFO = 100154 ;  
protected const int BSF_TXRT = 100155 ;  
protected const int BSF_OPTS = 100156 ;  
protected const int BSF_TXPL = 100157 ;
protected const int BSF_LOWPOOL = 100158 ;

// FMF
protected const int FMF_INCM = 100200 ;  
protected const int FMF_EXPS = 100201 ;  
protected const int FMF_EXLS = 100250 ;  
protected const int FMF_ESLS = 100251 ;  
protected const int FMF_INLS = 100252 ;  
protected const int FMF_ISLS = 100253 ;  
protected const int FMF_INFO = 100254 ;  

// SCI 
protected const int SCI_DATA = 500 ;
/// <summary>
/// SCI_DATA above is 500 and does not follow its group's 100300 block, while the other SCI codes
/// occupy offsets 50 to 55.
/// </summary>
protected const int SCI_STYP = 100350 ;
protected const int SCI_NTLS = 100351 ;
protected const int SCI_SCLS = 100352 ;  
protected const int SCI_INFO = 100353 ;  
protected const int SCI_BDLS = 100354 ;
protected const int SCI_OPTS = 100355 ;

// STA
protected const int STA_PTIN = 100400 ;
protected const int STA_TOUT = 100401 ;  
protected const int STA_ITLS = 100450 ;
protected const int STA_STLS = 100451 ;  
protected const int STA_INFO = 100452 ;  
protected const int STA_OPTS = 100453 ;  

// HRS
protected const int HRS_DATA = 100500 ;  
protected const int HRS_DLEA = 100501 ;  
protected const int HRS_DEPL = 100550 ;  
protected const int HRS_INFO = 100551 ;  
protected const int HRS_WHOL = 100552 ;  

// ADB
protected const int ADB_DATA = 100600 ;  
protected const int ADB_GPLT = 100650 ;  
protected const int ADB_INFO = 100651 ;  

// STO
protected const int STO_DBUY = 100700 ;  
protected const int STO_DSEL = 100701 ;  

// DRT
protected const int DRT_DATA = 100800 ;
protected const int DRT_INFO = 100850 ;
protected const int DRT_SMLS = 100851 ;
protected const int DRT_OPTS = 100852 ;  
protected const int DRT_CURT = 100853 ;

// PIC
protected const int PIC_DATA = 100900 ;
protected const int PIC_INFO = 100950 ;
protected const int PIC_GPLS = 100951 ;
protected const int PIC_WHOL = 100952 ;

// PSL
protected const int DRP_DATA = 101000 ;
/// <summary>
/// The PSL block is shared by DRP-prefixed codes at offsets 00 and 52, with 101051 unused.
/// </summary>
protected const int PSL_INFO = 101050 ;
protected const int DRP_WHOL = 101052 ;

// TXI
protected const int TXI_INCM = 101100 ;
protected const int TXI_EXPS = 101101 ;
protected const int TXI_DEPR = 101102 ;
protected const int TXI_INFO = 101150 ;
protected const int TXI_ILST = 101151 ;
protected const int TXI_ELST = 101152 ;
protected const int TXI_OPTS = 101153 ;
protected const int TXI_LOWPOOL = 101154 ;

// BGC
protected const int BGC_RECV = 101200 ;  
protected const int BGC_PAYM = 101201 ;
protected const int BGC_INFO = 101250 ;  
protected const int BGC_OPTS = 101251 ;
protected const int BGC_PJLS = 101252 ;  
protected const int BGC_RCLS = 101253 ;  
protected const int BGC_PYLS = 101254 ;  

// MAC
protected const int MAC_DATA = 101300 ;
protected const int MAC_TRED = 101301 ;
protected const int MAC_HDAT = 101302 ;
protected const int MAC_HTRD = 101303 ;
protected const int MAC_HEVT = 101304 ;
protected const int MAC_INFO = 101350 ;

// clinics
protected const int CLT_DARD = 101400 ;
protected const int CLT_DARS = 101401 ;
protected const int CLT_AusEdTest = 101402 ;
protected const int CLT_FWDevice = 101403 ;
protected const int CLT_FWStudy = 101404 ;
protected const int CLT_DSLP = 101405 ;
/// <summary>
/// This high range starts at offset 51 and leaves 101450 and 101453 unused.
/// </summary>
protected const int CLT_SCLS = 101451  ;
protected const int CLT_NTLS = 101452 ;
protected const int CLT_BDLS = 101454 ;
protected const int CLT_OPTS = 101455 ;  

// SPL
protected const int SPL_DATA = 101500 ;
protected const int SPL_GPLS = 101551 ;

// CTM
protected const int CTM_DATA = 101600 ;
protected const int CTM_GPLS = 101651 ;
protected const int CTM_WHOL = 101652 ;

// IVT
protected const int IVT_DATA = 101700 ;
protected const int IVT_CTLS = 101750 ;
protected const int IVT_OPTS = 101751 ;  
protected const int IVT_TXLS = 101752 ;  
protected const int IVT_TXRT = 101753 ;  

// SEL
protected const int SEL_DATA = 101800 ;
protected const int SEL_OPTS = 101850 ;  

// BUY
protected const int BUY_DATA = 101900 ;
protected const int BUY_OPTS = 101950 ;  

// REF
protected const int REF_DATA = 102000 ;
// SAL
protected const int SAL_DATA = 102100 ;
protected const int SAL_OPTS = 102150 ;  

// SCH
protected const int SCH_DATA = 102200 ;  
protected const int SCH_SFLS = 102250 ;  

// BED_BOOKING
protected const int BED_BOOKING_ROSTER_DATA = 102300 ;  
protected const int BED_BOOKING_WAIT_DATA   = 102301 ;  
protected const int BED_BOOKING_BED_LIST    = 102350 ;  
protected const int BED_BOOKING_STUDY_TYPE  = 102351 ;  
protected const int BED_BOOKING_OPTIONS     = 102352 ;  
protected const int BED_BOOKING_LMO_LIST    = 102353 ;  
protected const int BED_BOOKING_RMO_LIST    = 102354 ;  

// databse
protected const int DB_ACCESS = 1 ;  
/// <summary>
/// These two codes, 1 and 2, form a separate small set.
/// </summary>
protected const int DB_SQLSER = 2 ;  
    }
}
