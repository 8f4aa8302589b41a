/*
 * Declares an empty class with no members, so its instances carry no data.
 */
namespace RMDataServiceLibrary.RMDataStructure
{
  public class UpdateFileCoreModel
  {
  }
}
