/*
 * Result codes for changing a repository; SUCCESS is 0, the next two are 1 and 2.
 */
namespace RMDataServiceLibrary.RMDatabase.Modify
{
    public enum Error_Code_ModifyDbRepo
    {
        SUCCESS = 0,
        DUPLICATE_NAME,
        REPOSITORY_NOT_FOUND
    }
}
