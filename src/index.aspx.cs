/*
 * Runs a cascading car picker. On the first request the producer list is bound, which binds that
 * producer's models. Binding the models lists the chosen model's extras as checkboxes and writes a
 * summary line. Each change of producer, model or engine radio button re-enters this chain at its
 * own step, so every path ends in UpdateSelectedInfo.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Ex._01
{
    public partial class index : System.Web.UI.Page
    {
        /// <summary>
        /// Built fresh with each page instance, so every request starts from the same three
        /// producers; the dropdown positions index straight into this list and its Models.
        /// </summary>
        List<Producer> listProducer = new List<Producer>()
        {
            new Producer()
            {
                Name = "ford",
                Models = new List<Model>(){
            new Model(){Name = "focus", extra=new List<string>(){"AirBags","RusSmukach","Klimatik","Manivela","Dvigatel","Sedalki" } },
            new Model(){Name = "fiesta", extra=new List<string>(){"AirBags","RusSmukach","Manivela","Dvigatel","Sedalki"  }},
            new Model(){Name = "Raketa", extra=new List<string>(){"AirBags","RusSmukach","Manivela","Dvigatel","Sedalki","Pedali","Aromatizator borche"  }}
                }
            },
            new Producer()
            {
                Name = "BMW",
                Models = new List<Model>(){
            new Model(){Name = "Z3", extra=new List<string>(){"AirBags","Klimatik","Manivela","Dvigatel","Djanti ot karuca","remarke" }},
            new Model(){Name = "Z4", extra=new List<string>(){"AirBags","Manivela","Sedalki"}},
            new Model(){Name = "Z3.14", extra=new List<string>(){"AirBags","Manivela","Dvigatel","Sedalki","Pedali","Aromatizator borche" }}
                }
            },
             new Producer()
            {
                Name = "Lada",
                Models = new List<Model>(){
            new Model(){Name = "1500", extra=new List<string>(){"AirBags","Klimatik","Manivela","Dvigatel","Djanti ot karuca","remarke" }},
            new Model(){Name = "1600", extra = new List<string>(){"AirBags","Manivela","Sedalki","Hladilnik","Kashon Vodka"}},
            new Model(){Name = "3951", extra=new List<string>(){"AirBags","Manivela","Dvigatel","Sedalki","Pedali","Aromatizator borche","Kisili Krastavichki" }}
                }
            }
        };
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request lets postbacks keep the selection the user posted.
            if (!IsPostBack)
            {
                DropDownListProducer.DataSource = listProducer;
                DropDownListProducer.DataBind();
                // Runs the cascade by hand so the first page already shows the models, extras and
                // summary for the first producer.
                DropDownListProducer_SelectedIndexChanged(sender, e);
            }
        }

        protected void DropDownListProducer_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownListModel.DataSource = listProducer[DropDownListProducer.SelectedIndex].Models;
            DropDownListModel.DataBind();

            DropDownListModel_SelectedIndexChanged(sender, e);

        }

        void UpdateSelectedInfo()
        {
            // Each ListItem joins in as its text, giving producer>model> before the engine word is
            // added.
            string info = DropDownListProducer.SelectedItem + ">" + DropDownListModel.SelectedItem + ">";

            if (RadioButton1.Checked)
                info += "Engine disel";
            else
                info += "Engine water";

            LiteralSelectedInfo.Text = info;
        }

        protected void DropDownListModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // i counts extras from 1, and the break is added only after the fourth checkbox; a
            // six-extra model such as focus shows four boxes, a break, then two.
            int i = 1;
            foreach (var item in listProducer[DropDownListProducer.SelectedIndex].Models[DropDownListModel.SelectedIndex].extra)
            {
                var check = new CheckBox();
                check.Text = item;
                // Checked and disabled, the boxes only display the model's extras and cannot be
                // changed.
                check.Checked = true;
                check.Enabled = false;
                PlaceHolder.Controls.Add(check);
                if (i == 4)
                    PlaceHolder.Controls.Add(new LiteralControl("<br/>"));

                ++i;
            }

            UpdateSelectedInfo();
        }

      
        protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Either radio button re-runs the model step, which rebuilds the extras and the
            // summary with the new engine choice.
            DropDownListModel_SelectedIndexChanged(sender, e);
        }

        protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            DropDownListModel_SelectedIndexChanged(sender, e);
        }
    }
}
