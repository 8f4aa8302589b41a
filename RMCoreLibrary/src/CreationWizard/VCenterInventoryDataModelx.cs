/*
 * Holds an inventory choice: a UseInventory flag, public fields for inventory XML, host, admin
 * password, compliant repository and host list, and a summary line from ToString.
 */
using System.Collections;
using System.Xml.Linq;
using System.Security;
using Interfaces.Applications.Objects;

namespace RMCoreLibrary.CreationWizard
{
   public class VCenterInventoryDataModelx
    {
       private bool useInventory = false;
       public bool UseInventory
       {
           get { return useInventory; }
           set { useInventory = value; }
       }

       public XDocument InvXML = null;
       public string Host = string.Empty;
       public SecureString Adminpasswd;
       public IRepository CompliantRepo = null;
       public ArrayList HostList = null;
       private string inventoryPath = string.Empty;

       public override string ToString()
       {            
           // True gives the inventory-file line followed by inventoryPath; false gives the
           // appliance host inventory line; both end with CRLF.
           return UseInventory ? string.Format("Inventory method : Inventory file \r\n{0}\r\n", this.inventoryPath) : "Inventory method: Using Torritix Management Appliance Host Inventory.\r\n"; 
       }
    }
}
