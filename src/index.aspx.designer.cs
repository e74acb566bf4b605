namespace Ex._01 {
    
    
    public partial class index {
        
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// DropDownListProducer control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList DropDownListProducer;
        
        /// <summary>
        /// DropDownListModel control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList DropDownListModel;
        
        /// <summary>
        /// PlaceHolder control.
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder;
        
        /// <summary>
        /// RadioButton1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
        
        /// <summary>
        /// RadioButton2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
        
        /// <summary>
        /// LiteralSelectedInfo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal LiteralSelectedInfo;
    }
}
