using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    /// <summary>
    /// Maps language entities to core models; the class exposes no public members.
    /// </summary>
    public class ReadDbLanguage
    {
        #region     Implemented Methods

        /// <summary>
        /// Copies Name into LanguageName; Id and LangCode keep their names.
        /// </summary>
        private LanguageCoreModel MapDbLanguage2CoreModel(Language language)
        {
            var langMapped = new LanguageCoreModel
                                 {
                                     Id = language.Id,
                                     LangCode = language.LangCode,
                                     LanguageName = language.Name
                                 };
            return langMapped;
        }
        #endregion Implemented Methods
    }
}
