using System.Windows;
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.Forms.Wizards
{
}
