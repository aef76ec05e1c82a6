/*
 * Builds, stores and reloads stock purchase records kept as small XML documents. buy_common1 turns
 * the date dropdowns and text boxes into one short-named item per field, and SetPage writes the
 * items back into the text boxes. buy_main shows a record for viewing, buy_add prepares an empty
 * entry form, and buy_modify loads a record into the form for editing.
 */
using System;
using System.Data;
using System.Xml;
using IXRANEX;

namespace VmStockTransaction {
	public class buy_common1 : common0 {
		protected override string CreateInfo() {
			XmlDocument doc = new XmlDocument();
			string blank = "<root></root>";			
			doc.Load(new System.IO.StringReader(blank));
			
			// The date is stored as a long date string, and the detail pages read it back with
			// DateTime.Parse, which throws if it cannot read it.
			AddItem(doc, "D_T", get_date("DA3","DA2","DA1").ToLongDateString());
			AddItem(doc, "S_Y", get_textbox("Symbol"));
			AddItem(doc, "S_T", get_textbox("StockName"));
			// Price, quantity and expense are stored as the raw typed text; the detail pages parse
			// them and count unparsable values as 0.
			AddItem(doc, "P_R", get_textbox("Price"));
			AddItem(doc, "Q_U", get_textbox("Quantity"));
			AddItem(doc, "E_X", get_textbox("Expense"));
			AddItem(doc, "O_I", get_textbox("OtherInfo"));

			System.IO.StringWriter sw = new System.IO.StringWriter();
			doc.Save(sw);	
			return sw.ToString();
		}

		/// <summary>
		/// The date is left out here, so each caller sets D_T itself: as plain text in buy_main and
		/// in the dropdowns in buy_modify.
		/// </summary>
		protected void SetPage(XmlDocument doc) {
			set_textbox("Symbol", 		GetItem(doc, "S_Y"));
			set_textbox("StockName", 	GetItem(doc, "S_T"));
			set_textbox("Price", 		GetItem(doc, "P_R"));
			set_textbox("Quantity", 	GetItem(doc, "Q_U"));
			set_textbox("Expense", 		GetItem(doc, "E_X"));
			set_textbox("OtherInfo", 	GetItem(doc, "O_I"));
		}
		
		protected void OnAdd(object sender, System.EventArgs e) {
            // When the limit check fails, the hidden "max" value is shown in the Msg label and
            // nothing is added.
            if (!MessageNum((200 - 150)))
                show_hidden_value_on_lable("max", "Msg");
            else
                on_add_with_pid(STO_DBUY, CreateInfo());
        }
	}

	
	public class buy_main : buy_common1 {
		protected override void init_page() {
			DataRow dr = row;
			if (dr != null) {
				// A PW value that does not match the row's PWView leaves the page unfilled.
				if (!match_pw(Request.QueryString["PW"], dr["PWView"])) return;
				main_title_directorytree = dr;			
				XmlDocument doc = get_xml_information(dr);
				set_textbox("DT", GetItem(doc, "D_T"));
				SetPage(doc);	
			}
		}
	}	

	public class buy_add : buy_common1 {
		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1", 15);
			set_current_date("DA3","DA2","DA1");
			// Modify is always disabled on this page, and Add is also disabled when may_post
			// returns false.
			disable_button("Modify");
			if (!may_post()) disable_button("Add");
			set_textbox("Price", "0.00");
			set_textbox("Quantity", "0");
			set_textbox("Expense", "0.00");
		}
	}	

	public class buy_modify : buy_common1 {
		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1", 15);
			DataRow dr = row;
			if (dr != null) {
				// Editing checks the PWEdit column, while viewing in buy_main checks PWView.
				if (!match_pw(Request.QueryString["PW"], dr["PWEdit"])) return;
				modify_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date("DA3","DA2","DA1", GetItem(doc, "D_T"));
				SetPage(doc);				
				infoid = dr;
			}
		}				
	}	
}
