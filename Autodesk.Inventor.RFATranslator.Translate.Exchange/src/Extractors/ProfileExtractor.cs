/*
 * Converts an Inventor profile into a list of Component.Profile objects. Each Component.Profile
 * holds one entity list per profile path. ArrangeProfilePath decides how the paths are grouped
 * into profiles, and Extract then runs the path extractor on each path of each group. Path and COM
 * failures are wrapped as ProfileExtractorException (path failures keep their own error code),
 * reported to the log and rethrown, and EndLog closes the log entry on every exit.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using System.Collections.Generic;
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class ProfileExtractor : IProfileExtractor
    {
        private IInventorObjectManager _inventorObjectManager;
        private IProfilePathExtractor _profilePathExtractor;
        private IExtractorLogWriter _logWriter;

        public ProfileExtractor(
            IInventorObjectManager inventorObjectManager,
            IProfilePathExtractor profilePathExtractor,
            IExtractorLogWriter logWriter
            )
        {
            _inventorObjectManager = inventorObjectManager;
            _profilePathExtractor = profilePathExtractor;
            _logWriter = logWriter;
        }
        public IEnumerable<Component.Profile> Extract(global::Inventor.Profile invProfile)
        {
            this._logWriter.StartLog("Profile", invProfile);
            try
            {
                try
                {
                    // With this class's ArrangeProfilePath there is a single group that holds
                    // every path, so the returned list contains exactly one Profile.
                    List<List<global::Inventor.ProfilePath>> arrangedProfilePaths = ArrangeProfilePath(invProfile);

                    List<Component.Profile> profiles = new List<Component.Profile>();
                    foreach (List<global::Inventor.ProfilePath> path in arrangedProfilePaths)
                    {
                        Component.Profile profile = new Component.Profile();
                        profile.ProfilePaths = new List<List<Component.ProfileEntity>>();
                        foreach (global::Inventor.ProfilePath invPath in path)
                        {
                            List<Component.ProfileEntity> profileEntities = this._profilePathExtractor.Extract(invPath);
                            // A null result from the path extractor is skipped, so a profile can
                            // have fewer path lists than the Inventor profile has paths; an empty
                            // list is still added.
                            if (profileEntities != null)
                            {
                                profile.ProfilePaths.Add(profileEntities);
                            }
                        }
                        // A profile is added even when none of its paths produced entities.
                        profiles.Add(profile);
                    }
                    return profiles;
                }
                catch (ProfilePathExtractorException pathEx)
                {
                    // The path exception's own error code is passed on, so the log keeps the
                    // specific cause instead of a generic profile error.
                    throw new ProfileExtractorException("profile path extract error.", pathEx, pathEx.ErrorCode);
                }
                catch (System.Runtime.InteropServices.COMException comErr)
                {
                    throw new ProfileExtractorException("Inventor API error.", comErr, Component.ErrorDefinitions.ErrorCode.PROFILE_EXTRACT_ERROR);
                }
            }
            catch (ProfileExtractorException err)
            {
                this._logWriter.ReportError(err.ErrorCode, err.Message);
                throw;
            }
            finally
            {
                this._logWriter.EndLog();
            }

        }//Extract

        /// <summary>
        /// Virtual, so a subclass can split the paths into several profiles. Here every path goes
        /// into one group, in the profile's enumeration order. Example: a profile with an outer
        /// rectangle path and an inner circle path yields [[rectangle, circle]], and an empty
        /// profile yields one empty group.
        /// </summary>
        public virtual List<List<global::Inventor.ProfilePath>> ArrangeProfilePath(global::Inventor.Profile profile)
        {
            List<List<global::Inventor.ProfilePath>> arrangedProfilePaths = new List<List<global::Inventor.ProfilePath>>();
            List<global::Inventor.ProfilePath> path = new List<global::Inventor.ProfilePath>();

            foreach (global::Inventor.ProfilePath invPath in profile)
            {
                path.Add(invPath);
            }
            arrangedProfilePaths.Add(path);

            return arrangedProfilePaths;
        }//ArrangeProfilePath

    }
}
