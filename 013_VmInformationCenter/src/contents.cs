/*
 * Builds an HTML tree of the categories and departments the current user may see, as markup in
 * index for the page to emit. On first request Page_Load calls CategoryList and then
 * DepartmentList, and this order is required because CategoryList creates the departments array
 * that DepartmentList fills. Both methods look up the user's VM_User row. A "*" in Read, Post,
 * Modify or Super grants every category and department in VM_Department. Otherwise the
 * "Category/Department" entries listed in Read, Post and Modify are kept only where that pair
 * exists in VM_Department.
 */
using System;  
using System.Data;
using System.Collections;

namespace VmInformationCenter
{
	public class contents : common0
   	{
		/// <summary>
		/// Holds the tree markup built on the first request; on postbacks it stays empty.
		/// </summary>
		public string index="";
		public string ScriptBlock="<script type=text/javascript> var Post=-1, Type=-1,Logout=0 </script>";
		private string company="Example Industries";
		
		/// <summary>
		/// Category names in display order; position i matches departments[i].
		/// </summary>
		ArrayList categories=new ArrayList();
		/// <summary>
		/// One list of department names per category, created by CategoryList; DepartmentList
		/// indexes into it, so it must run after CategoryList.
		/// </summary>
		ArrayList[] departments;

		void Page_Load()
		{
			if (!IsPostBack)
			{
				CategoryList();
				DepartmentList();

				index = "<font color='#CC6600'><b>"+company+"</b></font><BR>";
				index += "<IMG src='../../../images/line1.gif' width=16 height=16><BR>";
				// The last category gets plus10 and expandIt0, the others plus1 and expandIt; the
				// click handler receives the id of its DIV, e.g. three categories give div0, div1
				// and div2, and only div2 uses expandIt0.
				for (int i = 0; i < categories.Count; i++)
				{
					if (i!= categories.Count-1)
						index += "<IMG src='../../../images/plus1.gif' align=textTop width=36 height=16 onclick=\"expandIt('div" + i + "')\">"+(string)categories[i]+"<BR>";
					else
						index += "<IMG src='../../../images/plus10.gif' align=textTop width=36 height=16 onclick=\"expandIt0('div" + i + "')\">"+(string)categories[i]+"<BR>";
					index += "<DIV class=child1 id=div"+i+">";
					for (int j = 0; j < departments[i].Count; j++)
					{
						// The image depends on two things: whether the category is last
						// (item12/item120 vs item2/item20) and whether the department is last (the
						// variant ending in 0).
						if (i!= categories.Count-1)
						{
							if (j != departments[i].Count-1)
								index += "<IMG src='../../../images/item12.gif' align=textTop width=52 height=16><a href=\"javascript:todo('"+(string)categories[i]+"','"+(string)departments[i][j]+"')\">"+(string)departments[i][j]+"</a><BR>";
						else
							index += "<IMG src='../../../images/item120.gif' align=textTop width=52 height=16><a href=\"javascript:todo('"+(string)categories[i]+"','"+(string)departments[i][j]+"')\">"+(string)departments[i][j]+"</a><BR>";
						}
						else
						{
							if (j != departments[i].Count-1)
								index += "<IMG src='../../../images/item2.gif' align=textTop width=52 height=16><a href=\"javascript:todo('"+(string)categories[i]+"','"+(string)departments[i][j]+"')\">"+(string)departments[i][j]+"</a><BR>";
						else
							index += "<IMG src='../../../images/item20.gif' align=textTop width=52 height=16><a href=\"javascript:todo('"+(string)categories[i]+"','"+(string)departments[i][j]+"')\">"+(string)departments[i][j]+"</a><BR>";
						}

					}
					index += "</DIV>";
				}
			}
		}
		public void CategoryList()
		{
			string myUsername = User.Identity.Name;
			// Only the part before the first ';' of the identity name is used, e.g. "u1;x" gives
			// "u1".
			string[] tmp=myUsername.Split(new Char[] {';'});
			string username=tmp[0];

			string sameas_username=get_sameas_username(username);
			DataTable dt=get_table("select * from VM_User Where Username='" + sql_text(sameas_username) + "'");
			// With no matching VM_User row, categories stays empty and departments becomes a
			// zero-length array, so only the company header and line image are rendered.
			if (dt.Rows.Count>0)
			{
				string myRead=(string)dt.Rows[0]["Read"];							
				string myPost=(string)dt.Rows[0]["Post"];
				string myModify=(string)dt.Rows[0]["Modify"];
				string mySuper=(string)dt.Rows[0]["Super"];
				if (myRead=="*" || myPost=="*"|| myModify=="*" || mySuper=="*")
				{
					string sql="select DISTINCT Category from VM_Department ORDER BY Category";
					DataTable myCategoryList=get_table(sql);
					for (int j=0;j<myCategoryList.Rows.Count;j++)
						categories.Add((string)myCategoryList.Rows[j]["Category"]);
				}
				else 
				{
					//Add Items
					categories=new ArrayList();
					// Read, Post and Modify are merged in that order, while Super only counts when
					// it is "*"; a category named in several fields is added once, at its first
					// appearance, so this list is not sorted.
					add_category_item(myRead,categories);
					add_category_item(myPost,categories);
					add_category_item(myModify,categories);
				}
			}		
			// Sized from the final category count so that departments[i] lines up with
			// categories[i] in both branches.
			departments=new ArrayList[categories.Count];
			for (int i=0;i<categories.Count;i++)
			departments[i]=new ArrayList();
		}

		public void DepartmentList()
		{
			string myUsername = User.Identity.Name;
			string[] tmp=myUsername.Split(new Char[] {';'});
			string username=tmp[0];

			string sameas_username=get_sameas_username(username);
			DataTable dt=get_table("select * from VM_User Where Username='" + sql_text(sameas_username) + "'");
			if (dt.Rows.Count>0)
			{
				// The same user row decides, for every category, between the full department list
				// and the filtered one.
				for (int i=0;i<categories.Count;i++)
				{
					string myRead=(string)dt.Rows[0]["Read"];							
					string myPost=(string)dt.Rows[0]["Post"];
					string myModify=(string)dt.Rows[0]["Modify"];
					string mySuper=(string)dt.Rows[0]["Super"];

					if (myRead=="*" || myPost=="*"|| myModify=="*" || mySuper=="*")
					{
						string sql="select DISTINCT Department from VM_Department where Category='" + sql_text((string) categories[i]) +"' ORDER BY Department";
						DataTable myDepartmentList=get_table(sql);
						for (int j=0;j<myDepartmentList.Rows.Count;j++)
							departments[i].Add((string)myDepartmentList.Rows[j]["Department"]);
					}
					else 
					{
						//Add Items
						add_dep_item(myRead,departments[i],(string)categories[i]);
						add_dep_item(myPost,departments[i],(string)categories[i]);
						add_dep_item(myModify,departments[i],(string)categories[i]);
					}
				}
			}		
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null gives "".
		/// </summary>
		private static string sql_text(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'","''");
		}

		/// <summary>
		/// items is a comma list such as "Sales/East,HR" and "-" means none. Line breaks are
		/// stripped first. An entry must split on '/' into exactly two parts, so "HR" is skipped.
		/// Its category is added only if that category/department row exists and the category is
		/// not already in the list.
		/// </summary>
		private void add_category_item(string items,ArrayList myList)
		{
			if (items != "-")
			{
				items=items.Replace("\r","");
				items=items.Replace("\n","");
				foreach(string item in items.Split(new Char[] {','}))
				{
					string[] tmp = item.Split(new Char[] {'/'});
					if (tmp.Length==2 && !myList.Contains(tmp[0]))
					{
						string sql="select [Department] from VM_Department where Category='"+sql_text(tmp[0]) +"' AND [Department]='"+sql_text(tmp[1])+"'";
						if (tb_existed(sql))
							myList.Add(tmp[0]);
					}
				}
			}
		}
		
		/// <summary>
		/// Uses the same format as add_category_item, but keeps only entries whose category equals
		/// the given one and adds their department part once, e.g. "Sales/East,HR/Pay" with
		/// category Sales adds East if that row exists.
		/// </summary>
		private void add_dep_item(string items,ArrayList myList,string category)
		{
			if (items != "-")
			{
				items=items.Replace("\r","");
				items=items.Replace("\n","");
				foreach(string item in items.Split(new Char[] {','}))
				{
					string[] tmp = item.Split(new Char[] {'/'});
					if (tmp.Length==2 && tmp[0]==category &&!myList.Contains(tmp[1]))
					   if (tb_existed("select [Department] from VM_Department where Category='"+sql_text(tmp[0]) +"' AND [Department]='"+sql_text(tmp[1])+"'"))
							myList.Add(tmp[1]);
				}
			}
		}
   	}
}
