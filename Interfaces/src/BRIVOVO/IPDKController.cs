/*
 * Reads release data by LOB: LOB IDs lead to SDLRs, and SDLRs give platforms and, together with
 * file types and a bundle version, a repository that can be flattened and rendered as catalog XML.
 * Results are passed back through ref parameters, and the returned IStatus reports the outcome.
 */
using System.Collections.Generic;
using Interfaces.Applications.Objects;
using Interfaces.BRIVOVO.Objects;

namespace Interfaces.BRIVOVO
{
    public interface IPDKController
    {
        IStatus GetFileTypes(ref List<IFileType> lstFileTypes);

        IStatus GetLOBIDs(ref List<ILOB> lstLobIDs);

        IStatus GetSDLRsFromLOB(ILOB lob, ref List<ISDLR> lstSDLRs);

        /// <summary>
        /// Unlike the other members, this returns its result directly and passes the status back
        /// through the ref parameter.
        /// </summary>
        IReleaseStatus[] ReleaseStatusChecker(string strReleaseID, ISDLR[] sdlr, ref IStatus status);

        IStatus GetComponentsFromReleaseIDs(string[] strArrReleaseIDs, ref List<IComponent> lstComponents);

        IStatus GetIDriveSystemsFromComponents(List<IComponent> lstComponents, ref List<IPlatform> lstPlatforms);

        IStatus GetPlatformsFromSDLRs(ISDLR[] sdlr, ref List<IPlatform> lstPlatforms);

        IStatus GetRepositoryFromSDLRs(ISDLR[] sdlr, List<IFileType> lstFileTypes, string strBundleVersion, ref IRepository repository);

        IStatus FlattenCatalog(ref IRepository repository);

        IStatus GetBRIVOVOXmlAsString(string strCatalogBaseLocation, IRepository repository, ref string strCatalog);

        IStatus GetRTSedSDLRs(ref List<ISDLR> lstSDLRs);
    }
}
