/*
 * Extends a WinForms list view item with a string-keyed dictionary of extra values, created on
 * first read.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MyVocabulary
{
    public class CustomListViewItem : ListViewItem
    {
        protected Dictionary<string, object> additionalInfo;
        public Dictionary<string, object> AdditionalInfo
        {
            get
            {
                // Because the set accessor accepts null, a later get replaces it with a new empty
                // dictionary, so callers never receive null.
                if (additionalInfo == null) additionalInfo = new Dictionary<string, object>();
                return additionalInfo;
            }
            set
            {
                additionalInfo = value;
            }
        }
        public CustomListViewItem() : base() { }
        public CustomListViewItem(string[] items) : base(items) { }
    }
}
