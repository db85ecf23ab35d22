using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Sorts ListView items by the text of one column.
    /// </summary>
    public sealed class ListViewItemComparer : System.Collections.IComparer
    {
        private readonly int column;

        public ListViewItemComparer(int column)
        {
            this.column = column;
        }

        public int Compare(object x, object y)
        {
            return string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
        }
    }
}
