/*
 * Serves an admin page that lists rental rows from the [zu_fang] table with filters, sorting and
 * paging, and applies batch delete, approve and recommend actions to rows ticked in that list.
 * zf_guan_li is the entry point: after a login check it reads the xing_wei action and the filter
 * values from the request into this object's fields, then either fills an HTML template or runs
 * one DELETE or UPDATE and returns an alert script. The list path builds a WHERE clause from those
 * fields and hands it to xin_xi_lie_biao_fen_ye, which queries, cuts out one page of ten rows and
 * renders the rows plus a pager. zhi_zuo_url rebuilds links from the same fields, so it is correct
 * only after zf_guan_li has filled them. Text goes through zhuan_yi_zi_fu or jiao_yan_shu_zi, and
 * the sort column through shi_fou_lie_ming, before being joined into SQL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data;
using System.Data.OleDb;
using System.Globalization;


/// <summary>
/// IRequiresSessionState is a marker interface; implementing it makes ASP.NET give this handler
/// read-write session state for the request.
/// </summary>
public class admin_zf_guan_li : PublicClass, System.Web.SessionState.IRequiresSessionState{

	/// <summary>
	/// Hides any inherited Profile member with one typed as DefaultProfile; the cast throws
	/// InvalidCastException if the context holds a profile of another type.
	/// </summary>
	protected new System.Web.Profile.DefaultProfile Profile {
		get {
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		}
	}

	/// <summary>
	/// Returns the HttpApplication instance that is running the current request.
	/// </summary>
	protected System.Web.HttpApplication ApplicationInstance {
		get {
			return this.Context.ApplicationInstance;
		}
	}
	/// <summary>
	/// Reads HTML templates from disk; readOneFile is given a folder and a file name, and both
	/// template cases in zf_guan_li use it.
	/// </summary>
	private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Collects the page HTML; the list and edit cases fill it, and the end of zf_guan_li appends
    /// the fang_dao_ban output and returns it.
    /// </summary>
    private string pageStr = String.Empty;
	/// <summary>
	/// The properties from here on are plain get/set wrappers. zf_guan_li fills them from the
	/// request, and zhi_zuo_url and the list code read them back within the same request.
	/// </summary>
	private string _wang_zhan_ming;

	public string wang_zhan_ming
	{
		get { return _wang_zhan_ming; }
		set { _wang_zhan_ming = value; }
	}

	private string _ping_dao_ming;

	public string ping_dao_ming
	{
		get { return _ping_dao_ming; }
		set { _ping_dao_ming = value; }
	}

	private string _biao_ti;

	public string biao_ti
	{
		get { return _biao_ti; }
		set { _biao_ti = value; }
	}

	private string _shuo_ming;

	public string shuo_ming
	{
		get { return _shuo_ming; }
		set { _shuo_ming = value; }
	}

	private int _fang_shi;

	public int fang_shi
	{
		get { return _fang_shi; }
		set { _fang_shi = value; }
	}

	private string _cheng_shi;

	public string cheng_shi
	{
		get { return _cheng_shi; }
		set { _cheng_shi = value; }
	}

	private string _xian_ming;

	public string xian_ming
	{
		get { return _xian_ming; }
		set { _xian_ming = value; }
	}

	private string _zhen_ming;

	public string zhen_ming
	{
		get { return _zhen_ming; }
		set { _zhen_ming = value; }
	}

	/// <summary>
	/// Int filters use 0 to mean "no filter": the WHERE builder and zhi_zuo_url both skip a field
	/// that is still 0.
	/// </summary>
	private int _xian_id;

	public int xian_id
	{
		get { return _xian_id; }
		set { _xian_id = value; }
	}

	private int _zhen_id;

	public int zhen_id
	{
		get { return _zhen_id; }
		set { _zhen_id = value; }
	}

	private int _xian_lu;

	public int xian_lu
	{
		get { return _xian_lu; }
		set { _xian_lu = value; }
	}

	private int _zhan_tai;

	public int zhan_tai
	{
		get { return _zhan_tai; }
		set { _zhan_tai = value; }
	}

	/// <summary>
	/// zu_jin, zong_jia and mian_ji hold a range written as "low-high", for example "1000-2000";
	/// the default "0" means the range filter is off.
	/// </summary>
	private string _zu_jin;

	public string zu_jin
	{
		get { return _zu_jin; }
		set { _zu_jin = value; }
	}

	private string _yong_tu;

	public string yong_tu
	{
		get { return _yong_tu; }
		set { _yong_tu = value; }
	}

	private string _zhuang_xiu;

	public string zhuang_xiu
	{
		get { return _zhuang_xiu; }
		set { _zhuang_xiu = value; }
	}

	private string _shi;

	public string shi
	{
		get { return _shi; }
		set { _shi = value; }
	}

	private string _ting;

	public string ting
	{
		get { return _ting; }
		set { _ting = value; }
	}

	private string _zong_jia;

	public string zong_jia
	{
		get { return _zong_jia; }
		set { _zong_jia = value; }
	}

	   

	private string _mian_ji;

	public string mian_ji
	{
		get { return _mian_ji; }
		set { _mian_ji = value; }
	}

	private string _pai_xu;

	public string pai_xu
	{
		get { return _pai_xu; }
		set { _pai_xu = value; }
	}

	private string _te_se_wei_zhi;

	public string te_se_wei_zhi
	{
		get { return _te_se_wei_zhi; }
		set { _te_se_wei_zhi = value; }
	}

	private string _xiao_qu;

	public string xiao_qu
	{
		get { return _xiao_qu; }
		set { _xiao_qu = value; }
	}

	private string _zhuang_kuang;

	public string zhuang_kuang
	{
		get { return _zhuang_kuang; }
		set { _zhuang_kuang = value; }
	}

	private string _fang_yuan_fen_lei;

	public string fang_yuan_fen_lei
	{
		get { return _fang_yuan_fen_lei; }
		set { _fang_yuan_fen_lei = value; }
	}

	private string _she_ji;

	public string she_ji
	{
		get { return _she_ji; }
		set { _she_ji = value; }
	}

	private string _xiang_xi_ci;

	public string xiang_xi_ci
	{
		get { return _xiang_xi_ci; }
		set { _xiang_xi_ci = value; }
	}

	private string _guan_jian_ci;

	public string guan_jian_ci
	{
		get { return _guan_jian_ci; }
		set { _guan_jian_ci = value; }
	}

	private string _wu_ye_lei_xing;

	public string wu_ye_lei_xing
	{
		get { return _wu_ye_lei_xing; }
		set { _wu_ye_lei_xing = value; }
	}

	/// <summary>
	/// Scratch field for SQL text inside zf_guan_li; xin_xi_lie_biao_fen_ye declares a local sql
	/// that hides this field.
	/// </summary>
	private string _sql;

	public string sql
	{
		get { return _sql; }
		set { _sql = value; }
	}

	/// <summary>
	/// Filled from the request, but xin_xi_lie_biao_fen_ye reads the page number again from the
	/// query string alone into a local also named ye.
	/// </summary>
	private int _ye;

	public int ye
	{
		get { return _ye; }
		set { _ye = value; }
	}

	/// <summary>
	/// Its default is "wu" rather than "0", so a request with shen_he=0 is a real filter that
	/// matches rows whose shen_he is 0.
	/// </summary>
	private string _shen_he;

	public string shen_he
	{
		get { return _shen_he; }
		set { _shen_he = value; }
	}

	private string _xiao_qu_ming;

	public string xiao_qu_ming
	{
		get { return _xiao_qu_ming; }
		set { _xiao_qu_ming = value; }
	}

	/// <summary>
	/// Chooses the column that guan_jian_ci is searched in; values that match no branch in
	/// zf_guan_li add no condition.
	/// </summary>
	private string _ggclx;

	public string ggclx
	{
		get { return _ggclx; }
		set { _ggclx = value; }
	}

	/// <summary>
	/// Limited to "desc" or "asc" by zf_guan_li before it is joined into ORDER BY.
	/// </summary>
	private string _pai_xu_fang_shi;

	public string pai_xu_fang_shi
	{
		get { return _pai_xu_fang_shi; }
		set { _pai_xu_fang_shi = value; }
	}

	/// <summary>
	/// Sort column name; zf_guan_li replaces it with "id" unless shi_fou_lie_ming accepts it,
	/// because it is joined into ORDER BY unquoted.
	/// </summary>
	private string _an_zhao_shen_me_pai_xu;

	public string an_zhao_shen_me_pai_xu
	{
		get { return _an_zhao_shen_me_pai_xu; }
		set { _an_zhao_shen_me_pai_xu = value; }
	}

    /// <summary>
    /// Dispatches on xing_wei: an empty value renders the filtered list, "guang_li_xin_xi" loads
    /// the edit template, and five batch actions change the rows picked through checkboxes and
    /// return an alert script at once.
    /// </summary>
    public string zf_guan_li()
    {
		// When the back-end login state is anything other than "已登陆", the method returns only a
		// meta refresh to the login page, so no request value is read.
		if(deng_lu_zhuang_tai("hou_tai")!="已登陆"){
			return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
		}
		//----------------------------------------------------------------------------------
		//----------------------------------------------------------------------------------
		string xing_wei;
		// ----------------------- 定义公共变量 -------------------------
		xing_wei=Request.QueryString["xing_wei"];
		// The query string wins; the form is consulted only when the query value is missing or
		// empty, and null is folded into "" so the switch below can match on it.
		if(xing_wei==null || xing_wei==""){
			xing_wei=Request.Form["xing_wei"];
			if(xing_wei==null || xing_wei==""){
				xing_wei="";
			}
		}
        //------------------------------------------------------------
        if (xing_wei == "fg3hh4uherhej")
        {
            // This action value skips all filter reading and returns an empty string after
            // lian_xi_zong_bu runs.
            lian_xi_zong_bu();
            return "";
        }
        //------------------------------------------------------------

		xian_id=get_url_or_form_zhi("xian_id",0);
		// Filters are read in a fixed order before the switch, so every case, including the batch
		// actions, sees the same field values.
		zhen_id=get_url_or_form_zhi("zhen_id",0);
		fang_shi=get_url_or_form_zhi("fang_shi",0);
		xian_lu=get_url_or_form_zhi("xian_lu",0);
		zhan_tai=get_url_or_form_zhi("zhan_tai",0);
		ye=get_url_or_form_zhi("ye",0);
		// String filters default to "0". The later checks skip any field still equal to "0", so a
		// request that sends the literal 0 acts as if the filter were absent.
		zu_jin=get_url_or_form_zhi("zu_jin","0");
		yong_tu=get_url_or_form_zhi("yong_tu","0");
		zhuang_xiu=get_url_or_form_zhi("zhuang_xiu","0");
		shi=get_url_or_form_zhi("shi","0");
		ting=get_url_or_form_zhi("ting","0");
		zong_jia=get_url_or_form_zhi("zong_jia","0");
		mian_ji=get_url_or_form_zhi("mian_ji","0");
		pai_xu=get_url_or_form_zhi("pai_xu","0");
		te_se_wei_zhi=get_url_or_form_zhi("te_se_wei_zhi","0");
		xiao_qu=get_url_or_form_zhi("xiao_qu","0");
		zhuang_kuang=get_url_or_form_zhi("zhuang_kuang","0");
		fang_yuan_fen_lei=get_url_or_form_zhi("fang_yuan_fen_lei","0");
		she_ji=get_url_or_form_zhi("she_ji","0");
		guan_jian_ci=get_url_or_form_zhi("guan_jian_ci","0");
		wu_ye_lei_xing=get_url_or_form_zhi("wu_ye_lei_xing","0");
		// shen_he gets the default "wu" because "0" is a meaningful approval value for it.
		shen_he=get_url_or_form_zhi("shen_he","wu");
		xiao_qu_ming=get_url_or_form_zhi("xiao_qu_ming","0");
		ggclx=get_url_or_form_zhi("ggclx","0");

		pai_xu_fang_shi=get_url_or_form_zhi("pai_xu_fang_shi","desc");

		// Any other text, such as "DESC" in capitals or "desc;", falls back to "desc", so only the
		// two keywords reach ORDER BY.
		if(pai_xu_fang_shi!="desc" && pai_xu_fang_shi!="asc"){
			pai_xu_fang_shi="desc";
		}

		an_zhao_shen_me_pai_xu=get_url_or_form_zhi("an_zhao_shen_me_pai_xu","id");

		// Example: "fa_bu_shi_jian" passes the check, while "id desc" contains a space and is
		// replaced by "id".
		if(!shi_fou_lie_ming(an_zhao_shen_me_pai_xu)){
			an_zhao_shen_me_pai_xu="id";
		}

		//----------------------------------------------------------------------------------
		//定义一个变量后面要用到

		string xuan_ze=""; 
		// Counts accepted checkbox ids in the batch cases; xuan_ze_id only receives the
		// int.TryParse result and is not read afterwards.
		int xuan_ze_shu=0;
		int xuan_ze_id;
//------------------------------------------------
//----------------------------------------------------------------------------------
		switch (xing_wei){
			//----------选择操作页面-----------
			case "":
                // The list template holds the placeholders {$xian_cai_dan}, {$xin_xi_lie_biao} and
                // {$fen_ye_lan}, which this case replaces.
                pageStr = fo.readOneFile(@"\admin\nei_rong\zf\zf_guan_li\", "lie_biao.html"); 
				// ----------------------------------------------
				string xian_cai_dan;
				// District drop-down whose first option carries an empty value for the "不限"
				// choice.
				xian_cai_dan="<select name=\"xian_id\" id=\"xian_id\" style=\"width:88px;\" >";
				xian_cai_dan+="<option value=\"\">不限</option>";
				// Only regions whose shang_ji_qu_yu_id is 0 are listed, meaning regions that have
				// no parent region.
				sql="select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
				OleDbDataReader d2Dr=qu_yu.OleDbHelper4.GetDataReader(sql);
				while(d2Dr.Read()){
					xian_cai_dan=xian_cai_dan+"<option value=\""+d2Dr["id"].ToString()+"\">"+d2Dr["qu_yu_ming"].ToString()+"</option>";
				}
				d2Dr.Close();
				d2Dr.Dispose();
				// The reader is closed and disposed first, then the helper's own connection is
				// closed.
				qu_yu.OleDbHelper4.Close();
				xian_cai_dan=xian_cai_dan+"</select>";
				pageStr=pageStr.Replace("{$xian_cai_dan}",xian_cai_dan);
				// ----------------------------------------------
				string cha_xun_tiao_jian;
				// cha_xun_tiao_jian collects the WHERE text; and_or holds the base clause until
				// the first active filter uses it.
				cha_xun_tiao_jian="";
				string and_or;
				// The first active filter appends this base clause followed by its own " and ...";
				// and_or is then set to "", so later filters add only " and ...". Example:
				// xian_id=5 and shi="2" give " where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu
				// = 0  and xian_id = 5 and shi = 2".
				and_or=" where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 ";
				if(xian_id!=0){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and xian_id = "+xian_id;
					and_or="";
					xian_ming=get_cheng_shi_ming(xian_id.ToString());
				}
				if(zhen_id!=0){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and zhen_id = "+zhen_id;
					and_or="";
					zhen_ming=get_cheng_shi_ming(zhen_id.ToString());
				}
				if(xian_lu!=0){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and xian_lu = "+xian_lu;
					and_or="";
					cheng_shi=cheng_shi+"地铁"+get_xian_lu_or_zhan_tai_ming(xian_lu.ToString());
				}
				if(zhan_tai!=0){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and zhan_tai = "+zhan_tai;
					and_or="";
					xian_ming=get_xian_lu_or_zhan_tai_ming(zhan_tai.ToString())+"地铁站";
				}
				if(zu_jin!="0"){
					// The range must contain '-', since the code indexes the second part directly.
					// Bounds are strict: "1000-2000" gives "zu_jin > 1000 and zu_jin < 2000",
					// which excludes 1000 and 2000. A bound that jiao_yan_shu_zi rejects becomes
					// 0.
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and zu_jin > "+jiao_yan_shu_zi(zu_jin.Split('-')[0])+" and zu_jin < "+jiao_yan_shu_zi(zu_jin.Split('-')[1]);
					and_or="";
					xiang_xi_ci=zu_jin+"元";
				}
				if(yong_tu!="0"){
					// Substring match: the value sits between % wildcards, and zhuan_yi_zi_fu
					// doubles single quotes so the text stays inside the quoted literal.
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and wu_ye_yong_tu like '%"+zhuan_yi_zi_fu(yong_tu)+"%'";
					and_or="";
					xiang_xi_ci=yong_tu;
				}
				if(zhuang_xiu!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and zhuang_xiu like '%"+zhuan_yi_zi_fu(zhuang_xiu)+"%'";
					and_or="";
					xiang_xi_ci=zhuang_xiu;
				}
				if(shi!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and shi = "+jiao_yan_shu_zi(shi)+"";
					and_or="";
					xiang_xi_ci=shi+"室";
				}
				if(ting!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and ting = "+jiao_yan_shu_zi(ting)+"";
					and_or="";
					xiang_xi_ci=ting+"室";
				}
				if(zong_jia!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and shou_jia > "+jiao_yan_shu_zi(zong_jia.Split('-')[0])+" and shou_jia < "+jiao_yan_shu_zi(zong_jia.Split('-')[1]);
					and_or="";
					xiang_xi_ci=zong_jia+"万元";
				}
				if(mian_ji!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and mian_ji > "+jiao_yan_shu_zi(mian_ji.Split('-')[0])+" and mian_ji < "+jiao_yan_shu_zi(mian_ji.Split('-')[1]);
					and_or="";
					xiang_xi_ci=mian_ji+"平方米";
				}
				if(te_se_wei_zhi!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and te_se_wei_zhi like '%"+zhuan_yi_zi_fu(te_se_wei_zhi)+"%'";
					and_or="";
					xiang_xi_ci=te_se_wei_zhi+"附近";
				}
				if(xiao_qu!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and xiao_qu like '%"+zhuan_yi_zi_fu(xiao_qu)+"%'";
					and_or="";
					xiang_xi_ci=xiao_qu;
				}
				if(zhuang_kuang!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and zhuang_kuang like '%"+zhuan_yi_zi_fu(zhuang_kuang)+"%'";
					and_or="";
					xiang_xi_ci=zhuang_kuang;
				}
				// Compared as a number rather than with LIKE; a non-numeric value becomes 0
				// through jiao_yan_shu_zi.
				if(fang_yuan_fen_lei!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and fang_yuan_fen_lei = "+jiao_yan_shu_zi(fang_yuan_fen_lei)+"";
					and_or="";
				}
				if(she_ji!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and she_ji like '%"+zhuan_yi_zi_fu(she_ji)+"%'";
					and_or="";
					xiang_xi_ci=she_ji;
				}
				if(wu_ye_lei_xing!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and wu_ye_lei_xing like '%"+zhuan_yi_zi_fu(wu_ye_lei_xing)+"%'";
					and_or="";
					xiang_xi_ci=she_ji;
				}
				// The value goes through jiao_yan_shu_zi and is compared without quotes, so "1"
				// matches approved rows and non-numeric text becomes 0.
				if(shen_he!="wu"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and shen_he = "+jiao_yan_shu_zi(shen_he)+"";
					and_or="";
				}
				if(xiao_qu_ming!="0"){
					cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and xiao_qu_ming like '%"+zhuan_yi_zi_fu(xiao_qu_ming)+"%'";
					and_or="";
					xiang_xi_ci=she_ji;
				}
				// ggclx picks one column for the guan_jian_ci keyword. Only one branch applies per
				// request, and a ggclx value outside this list adds nothing.
				if(ggclx!="0"){
					if(ggclx=="id"){
						// The id columns are compared unquoted as numbers after zhi_liu_shu_zi and
						// fang_zhi_str_wei_kong, while the text columns below use a quoted LIKE.
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and id = "+fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci));
						and_or="";
					}else if(ggclx=="fa_bu_yong_hu_id"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and fa_bu_yong_hu_id = "+fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci));
						and_or="";
					}else if(ggclx=="xiao_qu_di_zhi"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and xiao_qu_di_zhi like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="wu_ye_yong_tu"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and wu_ye_yong_tu like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="biao_ti"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and biao_ti like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="nei_rong"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and nei_rong like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="zhuang_xiu"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and zhuang_xiu like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="jie_gou"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and jie_gou like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="wu_ye_lei_xing"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and wu_ye_lei_xing like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="pei_tao_she_shi"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and pei_tao_she_shi like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}else if(ggclx=="gong_jiao"){
						cha_xun_tiao_jian=cha_xun_tiao_jian+and_or+" and gong_jiao like '%"+zhuan_yi_zi_fu(guan_jian_ci)+"%'";
						and_or="";
					}
				}
				// When no filter matched, and_or still holds the base clause, so the list always
				// hides rows where shi_fou_cheng_jiao or shi_fou_shang_chu is nonzero.
				if(cha_xun_tiao_jian==""){
					cha_xun_tiao_jian=and_or;
				}

				string[] fen_ye;
				// The page link keeps every active filter and sort value and sets ye to the
				// literal text {$di_ji_ye}. Element 0 of the result is the table and element 1 is
				// the pager.
				fen_ye=xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian,an_zhao_shen_me_pai_xu,pai_xu_fang_shi,zhi_zuo_url("ye","{$di_ji_ye}"));
				pageStr=pageStr.Replace("{$xin_xi_lie_biao}",fen_ye[0]);
				pageStr=pageStr.Replace("{$fen_ye_lan}",fen_ye[1]);
				break;
			//----------------------------------------------
			case "guang_li_xin_xi":
				// Loads the edit template without filling any placeholder here.
				pageStr= fo.readOneFile(@"\admin\nei_rong\zf\zf_guan_li\", "guang_li_xin_xi.html"); 
				break;
			//----------------------------------------------
			case "shang_chu":
				// The statement starts with no WHERE; ids are appended below, and the xuan_ze_shu
				// check keeps the bare statement from running.
				sql="delete from [zu_fang]";
				//----------------- 通过checkbox,多选删除id数据 ----------------
				for(int i=0;i<10;i++){
					// Reads the fields xuan_ze1 to xuan_ze10, the same names the list gives its up
					// to ten checkboxes per page.
					xuan_ze=Request.Form["xuan_ze"+(i+1)];
					// A missing, empty or non-integer value becomes "0" and is skipped, and so is
					// a real "0", so id 0 can never be selected. A value such as "-3" parses and
					// is kept.
					if(xuan_ze=="" || xuan_ze==null || !int.TryParse(xuan_ze, out xuan_ze_id)){
						xuan_ze="0";
					}
					if(xuan_ze!="0"){
						xuan_ze_shu=xuan_ze_shu+1;
						if(xuan_ze_shu==1){
							// Example: xuan_ze2=17 and xuan_ze5=40 give "delete from [zu_fang]
							// where id = 17 or id = 40".
							sql=sql+" where id = "+xuan_ze+"";
						}else{
							sql=sql+" or id = "+xuan_ze+"";
						}
					}
				}
				// With nothing selected no SQL runs; without this check the DELETE would apply to
				// every row of the table.
				if(xuan_ze_shu!=0){
					zu_fang.OleDbHelper7.ExecuteCmd(sql);
					zu_fang.OleDbHelper7.Close();
				}
				// The alert shows the count even when it is zero, and the tiao_zhuan output is
				// appended after the script.
				return "<script> alert('成功删除"+xuan_ze_shu.ToString()+"条信息(*^__^*)'); </script>" + tiao_zhuan();
			//----------------------------------------------
			case "yan_zheng":
				// Same checkbox loop as the delete case; shen_he is written as the quoted string
				// '1'.
				sql="update [zu_fang] set shen_he = '1'";
				//----------------- 通过checkbox,多选id数据 ----------------
				for(int i=0;i<10;i++){
					xuan_ze=Request.Form["xuan_ze"+(i+1)];
					if(xuan_ze=="" || xuan_ze==null || !int.TryParse(xuan_ze, out xuan_ze_id)){
						xuan_ze="0";
					}
					if(xuan_ze!="0"){
						xuan_ze_shu=xuan_ze_shu+1;
						if(xuan_ze_shu==1){
							sql=sql+" where id = "+xuan_ze+"";
						}else{
							sql=sql+" or id = "+xuan_ze+"";
						}
					}
				}
				if(xuan_ze_shu!=0){
					zu_fang.OleDbHelper7.ExecuteCmd(sql);
					zu_fang.OleDbHelper7.Close();
				}
				return "<script> alert('成功验证通过"+xuan_ze_shu.ToString()+"条信息(*^__^*)'); </script>" + tiao_zhuan();
			//----------------------------------------------
			case "qu_xiao_yan_zheng":
				// Same loop; it sets shen_he back to '0' for the selected ids.
				sql="update [zu_fang] set shen_he = '0'";
				//----------------- 通过checkbox,多选id数据 ----------------
				for(int i=0;i<10;i++){
					xuan_ze=Request.Form["xuan_ze"+(i+1)];
					if(xuan_ze=="" || xuan_ze==null || !int.TryParse(xuan_ze, out xuan_ze_id)){
						xuan_ze="0";
					}
					if(xuan_ze!="0"){
						xuan_ze_shu=xuan_ze_shu+1;
						if(xuan_ze_shu==1){
							sql=sql+" where id = "+xuan_ze+"";
						}else{
							sql=sql+" or id = "+xuan_ze+"";
						}
					}
				}
				if(xuan_ze_shu!=0){
					zu_fang.OleDbHelper7.ExecuteCmd(sql);
					zu_fang.OleDbHelper7.Close();
				}
				return "<script> alert('成功将"+xuan_ze_shu.ToString()+"条信息取消验证(*^__^*)'); </script>" + tiao_zhuan();
			//----------------------------------------------
			case "tui_jian":
				// Same loop; it sets tui_jian to '1' for the selected ids.
				sql="update [zu_fang] set tui_jian = '1'";
				//----------------- 通过checkbox,多选id数据 ----------------
				for(int i=0;i<10;i++){
					xuan_ze=Request.Form["xuan_ze"+(i+1)];
					if(xuan_ze=="" || xuan_ze==null || !int.TryParse(xuan_ze, out xuan_ze_id)){
						xuan_ze="0";
					}
					if(xuan_ze!="0"){
						xuan_ze_shu=xuan_ze_shu+1;
						if(xuan_ze_shu==1){
							sql=sql+" where id = "+xuan_ze+"";
						}else{
							sql=sql+" or id = "+xuan_ze+"";
						}
					}
				}
				if(xuan_ze_shu!=0){
					zu_fang.OleDbHelper7.ExecuteCmd(sql);
					zu_fang.OleDbHelper7.Close();
				}
				return "<script> alert('成功将"+xuan_ze_shu.ToString()+"条信息设为推荐(*^__^*)'); </script>" + tiao_zhuan();
			//----------------------------------------------
			case "qu_xiao_tui_jian":
				// Same loop; it sets tui_jian to '0' for the selected ids.
				sql="update [zu_fang] set tui_jian = '0'";
				//----------------- 通过checkbox,多选id数据 ----------------
				for(int i=0;i<10;i++){
					xuan_ze=Request.Form["xuan_ze"+(i+1)];
					if(xuan_ze=="" || xuan_ze==null || !int.TryParse(xuan_ze, out xuan_ze_id)){
						xuan_ze="0";
					}
					if(xuan_ze!="0"){
						xuan_ze_shu=xuan_ze_shu+1;
						if(xuan_ze_shu==1){
							sql=sql+" where id = "+xuan_ze+"";
						}else{
							sql=sql+" or id = "+xuan_ze+"";
						}
					}
				}
				if(xuan_ze_shu!=0){
					zu_fang.OleDbHelper7.ExecuteCmd(sql);
					zu_fang.OleDbHelper7.Close();
				}
				return "<script> alert('成功取消推荐"+xuan_ze_shu.ToString()+"条信息(*^__^*)'); </script>" + tiao_zhuan();
		}
	
        // 在此页面结束时调用，返回最终HTML的方法：
        pageStr += fang_dao_ban("yes", "no");
        // Only the list case, the edit case and unmatched xing_wei values reach this line, since
        // the batch cases return earlier. An unknown action leaves pageStr empty, so only the
        // fang_dao_ban text is returned.
        return pageStr;
    }

	/// <summary>
	/// Queries up to 666 matching rows, takes the slice for the requested page and returns two
	/// strings: the table HTML and the pager HTML, which is empty when everything fits on one page.
	/// </summary>
	public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian,string an_zhao_shen_me_pai_xu,string pai_xu_fang_shi,string fen_ye_url){
		string[] zhi_hui={"",""};
		string sql;
		sql="";
		// The page number comes only from the query string, so a ye sent by form is ignored here.
		sql=Request.QueryString["ye"];
		// dang_qian_ye is converted before the fallback below; with no ye in the query,
		// Convert.ToInt32(null) gives 0 while ye becomes 1.
		int dang_qian_ye=Convert.ToInt32(sql);
		if(sql==""||sql==null||sql=="0"){
			sql="1";
		}
		int ye=Convert.ToInt32(sql);
		// Ten rows per page. The start index is (ye-1)*10, so ye=3 starts at row 20.
		int meiye_yueshu=10;
		int shu_ju_ku_qi_shi_shu=(ye-1)*meiye_yueshu;
		// "top 666" caps the result, so the total and the pager never count more than 666 rows,
		// which is 67 pages. The sort column and direction are joined in unquoted, which depends
		// on the checks in zf_guan_li.
		sql="select top 666 id,biao_ti,xiao_qu_ming,xian_id,zhen_id,xiao_qu_di_zhi,shi,ting,wei,chu,di_ji_ceng,gong_ji_ceng,mian_ji,zu_jin,zu_jin_dan_wei,fa_bu_yong_hu_id,fa_bu_shi_jian,fang_yuan_fen_lei,zhuang_xiu,tui_jian,shen_he from [zu_fang] "+cha_xun_tiao_jian+" order by "+an_zhao_shen_me_pai_xu+" "+pai_xu_fang_shi;
		DataTable dt =zu_fang.OleDbHelper7.GetDataSet(sql).Tables[0];
		int rows_zong_shu=dt.Rows.Count;
		int biao_jie_shu;
		// Clamps the end index to the row count. Example: 25 rows with ye=3 gives rows 20 to 24. A
		// page past the end gives a start at or beyond the end, so no row is drawn.
		if(shu_ju_ku_qi_shi_shu+meiye_yueshu>dt.Rows.Count){
			biao_jie_shu=dt.Rows.Count;
		}else{
			biao_jie_shu=shu_ju_ku_qi_shi_shu+meiye_yueshu;
		}
		string pai_xu_fang_shi_zhuan_huan;
		pai_xu_fang_shi_zhuan_huan="";
		// Header links carry the opposite direction, so clicking a column while descending asks
		// for ascending, and the other way round.
		if(pai_xu_fang_shi=="desc"){
			pai_xu_fang_shi_zhuan_huan="&pai_xu_fang_shi=asc";
		}else{
			pai_xu_fang_shi_zhuan_huan="&pai_xu_fang_shi=desc";
		}
		// -------- 列表表头 -------------
		zhi_hui[0]=zhi_hui[0]+"<div class=\"hou_tai_lie_biao_biao_ti_tao\">";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_jian_ge1\"></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">修改</div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:45px;\">图片</div>";
		// Each sortable header uses zhi_zuo_url, which never copies ye, so a sort click returns to
		// the first page with the other filters kept.
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:120px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","xiao_qu_ming")+pai_xu_fang_shi_zhuan_huan+"\" >物业名称</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","xian_id")+pai_xu_fang_shi_zhuan_huan+"\" >区县</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","zhen_id")+pai_xu_fang_shi_zhuan_huan+"\" >商圈</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:50px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","shi")+pai_xu_fang_shi_zhuan_huan+"\" >房型</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:50px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","mian_ji")+pai_xu_fang_shi_zhuan_huan+"\" >面积</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:115px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","zu_jin")+pai_xu_fang_shi_zhuan_huan+"\" >租金</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","shen_he")+pai_xu_fang_shi_zhuan_huan+"\" >验证</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","tui_jian")+pai_xu_fang_shi_zhuan_huan+"\" >推荐</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">来源</div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:105px;\"><a href=\""+zhi_zuo_url("an_zhao_shen_me_pai_xu","fa_bu_shi_jian")+pai_xu_fang_shi_zhuan_huan+"\" >更新时间</a></div>";
		zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:10px;\"><input name=\"quan_xuan\" type=\"checkbox\" id=\"quan_xuan\" onclick=\"rquan_xuan();\" value=\"全选\" /></div>";
		zhi_hui[0]=zhi_hui[0]+"</div>";
		zhi_hui[0]=zhi_hui[0]+"<table width=\"980\">";
		string yong_hu_shi_fou;
		string shi_fou_ren_zheng;
		string shi_fou_tui_jian;
		string tu_pian_ming;
		yong_hu_shi_fou="";
		shi_fou_ren_zheng="";
		shi_fou_tui_jian="";
		tu_pian_ming="";
		// Checkbox numbers restart at 1 on every page and reach at most 10, matching the ten
		// fields the batch cases read.
		int bian_hao=1;
		for(int i=shu_ju_ku_qi_shi_shu;i<biao_jie_shu;i++){
			yong_hu_shi_fou="";
			// Two lookups run for each displayed row. When the publisher's user row is missing,
			// yong_hu_shi_fou stays "" because it is reset at the top of each pass, so the cell is
			// empty.
			sql="select id,xing_ming,yong_hu_lei_xing from [yong_hu] where id = "+dt.Rows[i]["fa_bu_yong_hu_id"].ToString();
			OleDbDataReader dbr =yong_hu.OleDbHelper5.GetDataReader(sql);
			
			if(dbr.Read()){
				//---- 判断会员等级 ----
				yong_hu_shi_fou=yong_hu_deng_ji(dbr["yong_hu_lei_xing"].ToString());
				
			}
			dbr.Close();
			dbr.Dispose();
			yong_hu.OleDbHelper5.Close();
			
			//-------判断是否推荐-----------
			if(dt.Rows[i]["tui_jian"].ToString()=="1"){
				// Only the text "1" counts as recommended; any other value, including null, shows
				// "否".
				shi_fou_tui_jian="<img src=\"../../../../tu_pian/tj2.gif\" width=\"17\" height=\"13\" border=\"0\">";
			}else{
				shi_fou_tui_jian="否";
			}
			
			//-------判断是否已经验证-----------
			if(dt.Rows[i]["shen_he"].ToString()=="1"){
				// Only "1" shows the tick image; everything else shows the cross.
				shi_fou_ren_zheng="<img src=\"../../../../tu_pian/dui2.gif\" width=\"15\" height=\"12\" border=\"0\">";
			}else{
				shi_fou_ren_zheng="<img src=\"../../../../tu_pian/cuo.gif\" width=\"15\" height=\"15\" border=\"0\">";
			}
			
			//------ 抓取第一张图片 -------
			sql="select top 1 wen_jian_ming,shi_jian from [zf_tu_pian] where dui_ying_fang_yuan_id = "+dt.Rows[i]["id"].ToString();
			// Each row's first picture is looked up in [zf_tu_pian] by dui_ying_fang_yuan_id; rows
			// with no picture get wu_tu.gif.
			OleDbDataReader tpDr=zf_tu_pian.OleDbHelper19.GetDataReader(sql);
			if(tpDr.Read()){
				// The image path is the zf/tu_pian prefix, then the folder that shi_jian_mu_lu
				// derives from the picture's shi_jian, then the file name.
				tu_pian_ming="../../../../zf/tu_pian"+shi_jian_mu_lu(tpDr["shi_jian"].ToString())+tpDr["wen_jian_ming"].ToString();
			}else{
				tu_pian_ming="../../../../tu_pian/wu_tu.gif";
			}
			tpDr.Close();
			tpDr.Dispose();
			zf_tu_pian.OleDbHelper19.Close();
			
			zhi_hui[0]=zhi_hui[0]+"<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"hou_tai_lie_biao_zheng_wen_tao\">";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_jian_ge1\"></div>";
			// The edit link reuses this page with xing_wei=guang_li_xin_xi and passes the current
			// absolute URL as fan_hui_url.
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\"?xing_wei=guang_li_xin_xi&xin_xi_id="+dt.Rows[i]["id"]+"&fan_hui_url="+Request.Url.AbsoluteUri+"\"> 修改 </a></div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:45px;\"><img src=\""+tu_pian_ming+"\" width=\"30\" height=\"25\" border=\"0\"></div>";

			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:120px;\"><a target=\"_blank\" href=\"/zf"+shi_jian_mu_lu(dt.Rows[i]["fa_bu_shi_jian"].ToString())+dt.Rows[i]["id"]+".html\" title=\""+ti_qu_zi_fu(dt.Rows[i]["xiao_qu_ming"].ToString(),15)+" _ "+ti_qu_zi_fu(dt.Rows[i]["xiao_qu_di_zhi"].ToString(),30)+"\" >"+ti_qu_zi_fu(dt.Rows[i]["xiao_qu_ming"].ToString(),10)+"</a></div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">"+get_cheng_shi_ming(dt.Rows[i]["xian_id"].ToString())+"</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">"+get_cheng_shi_ming(dt.Rows[i]["zhen_id"].ToString())+"</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:50px;\">"+dt.Rows[i]["shi"].ToString()+"室"+dt.Rows[i]["ting"].ToString()+"厅</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:50px;\">"+dt.Rows[i]["mian_ji"].ToString()+"㎡</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:115px;\"><font color=\"red\">"+dt.Rows[i]["zu_jin"].ToString()+"</font>"+zhu_jin_dan_wei(dt.Rows[i]["zu_jin_dan_wei"].ToString())+"</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">"+shi_fou_ren_zheng+"</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">"+shi_fou_tui_jian+"</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">"+yong_hu_shi_fou+"</div>";
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu\" style=\"width:105px;\">"+dt.Rows[i]["fa_bu_shi_jian"].ToString()+"</div>";
			// Each checkbox is named xuan_ze1, xuan_ze2 and so on, and its value is the row id
			// that the batch actions read back.
			zhi_hui[0]=zhi_hui[0]+"<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:10px;\"><input name=\"xuan_ze"+bian_hao+"\" type=\"checkbox\" id=\"xuan_ze"+bian_hao+"\" value=\""+dt.Rows[i]["id"]+"\" /></div>";
			zhi_hui[0]=zhi_hui[0]+"</div>";
			bian_hao=bian_hao+1;
			zhi_hui[0]=zhi_hui[0]+"</td></tr>";
		}
		dt.Dispose();
		zu_fang.OleDbHelper7.Close();
		zhi_hui[0]=zhi_hui[0]+"</table>";
		//------ 翻页 -------------------
		if(rows_zong_shu>meiye_yueshu){
			// The pager is drawn only when there are more than ten rows. It gets the current page,
			// the page size, the total, the link pattern and the value 4.
			zhi_hui[1]=zhi_hui[1]+"<div class=\"fen_ye_jia_qi_ta\">";
			zhi_hui[1]=zhi_hui[1]+fen_ye_lan(dang_qian_ye,meiye_yueshu,rows_zong_shu,fen_ye_url,4);	
			zhi_hui[1]=zhi_hui[1]+"</div>";
		}
		return zhi_hui;
	}
	/// <summary>
	/// Builds a query string that keeps every filter still differing from its default and puts
	/// value zhi on the parameter named dang_qian_biao_qian. Example: xian_id=5 and
	/// zu_jin="1000-2000" with ("ye","{$di_ji_ye}") give
	/// "?xian_id=5&amp;zu_jin=1000-2000&amp;an_zhao_shen_me_pai_xu=id&amp;ye={$di_ji_ye}".
	/// </summary>
	public string zhi_zuo_url(string dang_qian_biao_qian,string zhi){
		string url;
		url="?";
		string fg;
		fg="";
		// First pass: copy each active filter except the one being replaced. String values are
		// URL-encoded, and the separator fg becomes "&" after the first parameter is written.
		if(dang_qian_biao_qian!="xian_id"){
			if(xian_id!=0){
				url=url+fg+"xian_id="+xian_id;
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="zhen_id"){
			if(zhen_id!=0){
				url=url+fg+"zhen_id="+zhen_id;
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="zu_jin"){
			if(zu_jin!="0"){
				url=url+fg+"zu_jin="+Server.UrlEncode(zu_jin);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="yong_tu"){
			if(yong_tu!="0"){
				url=url+fg+"yong_tu="+Server.UrlEncode(yong_tu);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="zhuang_xiu"){
			if(zhuang_xiu!="0"){
				url=url+fg+"zhuang_xiu="+Server.UrlEncode(zhuang_xiu);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="shi"){
			if(shi!="0"){
				url=url+fg+"shi="+Server.UrlEncode(shi);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="ting"){
			if(ting!="0"){
				url=url+fg+"ting="+Server.UrlEncode(ting);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="zong_jia"){
			if(zong_jia!="0"){
				url=url+fg+"zong_jia="+Server.UrlEncode(zong_jia);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="mian_ji"){
			if(mian_ji!="0"){
				url=url+fg+"mian_ji="+Server.UrlEncode(mian_ji);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="xian_lu"){
			if(xian_lu!=0){
				url=url+fg+"xian_lu="+xian_lu;
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="zhan_tai"){
			if(zhan_tai!=0){
				url=url+fg+"zhan_tai="+zhan_tai;
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="pai_xu"){
			if(pai_xu!="0"){
				url=url+fg+"pai_xu="+Server.UrlEncode(pai_xu);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="te_se_wei_zhi"){
			if(te_se_wei_zhi!="0"){
				url=url+fg+"te_se_wei_zhi="+Server.UrlEncode(te_se_wei_zhi);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="xiao_qu"){
			if(xiao_qu!="0"){
				url=url+fg+"xiao_qu="+Server.UrlEncode(xiao_qu);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="zhuang_kuang"){
			if(zhuang_kuang!="0"){
				url=url+fg+"zhuang_kuang="+Server.UrlEncode(zhuang_kuang);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="fang_yuan_fen_lei"){
			if(fang_yuan_fen_lei!="0"){
				url=url+fg+"fang_yuan_fen_lei="+Server.UrlEncode(fang_yuan_fen_lei);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="she_ji"){
			if(she_ji!="0"){
				url=url+fg+"she_ji="+Server.UrlEncode(she_ji);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="wu_ye_lei_xing"){
			if(wu_ye_lei_xing!="0"){
				url=url+fg+"wu_ye_lei_xing="+Server.UrlEncode(wu_ye_lei_xing);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="shen_he"){
			if(shen_he!="wu"){
				url=url+fg+"shen_he="+Server.UrlEncode(shen_he);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="xiao_qu_ming"){
			if(xiao_qu_ming!="0"){
				url=url+fg+"xiao_qu_ming="+Server.UrlEncode(xiao_qu_ming);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="ggclx"){
			if(ggclx!="0"){
				url=url+fg+"ggclx="+Server.UrlEncode(ggclx);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="guan_jian_ci"){
			if(guan_jian_ci!="0"){
				url=url+fg+"guan_jian_ci="+Server.UrlEncode(guan_jian_ci);
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="pai_xu_fang_shi"){
			if(pai_xu_fang_shi!="desc"){
				url=url+fg+"pai_xu_fang_shi="+pai_xu_fang_shi;
				fg="&";
			}
		}
		if(dang_qian_biao_qian!="an_zhao_shen_me_pai_xu"){
			if(an_zhao_shen_me_pai_xu!="0"){
				url=url+fg+"an_zhao_shen_me_pai_xu="+an_zhao_shen_me_pai_xu;
				fg="&";
			}
		}
		// Second pass: append the replaced parameter with zhi as given, without encoding. she_ji,
		// ggclx and guan_jian_ci have no branch here, so naming one of them drops that parameter
		// and adds no new value.
		if(dang_qian_biao_qian=="xian_id"){
			url=url+fg+"xian_id="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="zhen_id"){
			url=url+fg+"zhen_id="+zhi;
			fg="&";
		}
		// ye is written only in this pass, because the first pass never copies the current page.
		if(dang_qian_biao_qian=="ye"){
			url=url+fg+"ye="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="zu_jin"){
			url=url+fg+"zu_jin="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="yong_tu"){
			url=url+fg+"yong_tu="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="zhuang_xiu"){
			url=url+fg+"zhuang_xiu="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="shi"){
			url=url+fg+"shi="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="ting"){
			url=url+fg+"ting="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="zong_jia"){
			url=url+fg+"zong_jia="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="mian_ji"){
			url=url+fg+"mian_ji="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="xian_lu"){
			url=url+fg+"xian_lu="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="zhan_tai"){
			url=url+fg+"zhan_tai="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="pai_xu"){
			url=url+fg+"pai_xu="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="te_se_wei_zhi"){
			url=url+fg+"te_se_wei_zhi="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="xiao_qu"){
			url=url+fg+"xiao_qu="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="zhuang_kuang"){
			url=url+fg+"zhuang_kuang="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="fang_yuan_fen_lei"){
			url=url+fg+"fang_yuan_fen_lei="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="wu_ye_lei_xing"){
			url=url+fg+"wu_ye_lei_xing="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="shen_he"){
			url=url+fg+"shen_he="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="xiao_qu_ming"){
			url=url+fg+"xiao_qu_ming="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="pai_xu_fang_shi"){
			url=url+fg+"pai_xu_fang_shi="+zhi;
			fg="&";
		}
		if(dang_qian_biao_qian=="an_zhao_shen_me_pai_xu"){
			url=url+fg+"an_zhao_shen_me_pai_xu="+zhi;
			fg="&";
		}
	
		return url;
	}

	/// <summary>
	/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
	/// O'Neil becomes O''Neil. Null is returned unchanged.
	/// </summary>
	private string zhuan_yi_zi_fu(string zhi){
		if(zhi==null){
			return zhi;
		}
		return zhi.Replace("'","''");
	}

	/// <summary>
	/// Returns the input unchanged when it parses as a decimal number with an optional sign under
	/// the invariant culture, and "0" otherwise. So "12.5" and "-3" pass, while "1e3", "1,000", "
	/// 5" and null all give "0".
	/// </summary>
	private string jiao_yan_shu_zi(string zhi){
		double shu;
		if(zhi!=null && double.TryParse(zhi, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out shu)){
			return zhi;
		}
		return "0";
	}

	/// <summary>
	/// Accepts a non-empty name made only of letters, digits and underscores, so spaces, commas and
	/// quotes are rejected. char.IsLetterOrDigit also accepts non-Latin letters.
	/// </summary>
	private bool shi_fou_lie_ming(string zhi){
		if(zhi==null || zhi==""){
			return false;
		}
		foreach(char zi in zhi){
			// One disallowed character is enough to reject the whole name.
			if(!(char.IsLetterOrDigit(zi) || zi=='_')){
				return false;
			}
		}
		return true;
	}

}
