using System.Windows.Controls;

namespace EvbeVik
{
    /// <summary>
    /// The name column of RenamePage's controller and group lists. RenamePage sets only what a
    /// DataGridTextColumn has (its name, Binding, Width and Header), so this is the plain column
    /// under the name the page uses.
    /// </summary>
    public class DataGridTextColumnCustom : DataGridTextColumn
    {
    }
}
