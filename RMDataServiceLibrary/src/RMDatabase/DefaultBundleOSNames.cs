/*
 * Defines fixed operating-system codes, vendors and names for bundle OS entries: one Windows set
 * and several Linux vendor and name pairs sharing a single Linux code. Being const, their values
 * are copied into any code that uses them at build time.
 */
namespace RMDataServiceLibrary.RMDatabase
{
  public static class DefaultBundleOSNames
  {
    public const string DefaultWindowsOscode = "WIN";
    public const string DefaultWindowsOsVendor = "Microsoft";
    public const string DefaultWindowsOsName = "Microsoft Windows";


    /// <summary>
    /// Only this one Linux code is defined; all four Linux vendor and name pairs below share it.
    /// </summary>
    public const string DefaultLinuxOscode = "LIN";
    public const string TorritixLinuxOsVendor = "Torritix";
    public const string TorritixLinuxOsName = "Embedded Linux";

    public const string RedHatLinuxOsVendor = "Red Hat";
    public const string RedHatLinuxOsName = "Red Hat Linux";

    public const string VMwareLinuxOsVendor = "VMware";
    public const string VMwareLinuxOsName = "VMware ESX Server";

    public const string CitrixLinuxOsVendor = "Citrix";
    public const string CitrixLinuxOsName = "Citrix Xen Server";

  }
}
