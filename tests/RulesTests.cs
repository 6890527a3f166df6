/*
 * Checks that path comparison ignores a trailing separator and letter case but rejects a shorter
 * prefix or an empty string, and that the handler factory returns null for a type it does not
 * know.
 */
#region

using ALMUninstaller.Artifacts.Handlers;
using ALMUninstaller.Handlers;
using Xunit;

#endregion

namespace ALMUninstaller.Tests
{
    public class RulesTests
    {
        [Fact]
        public void PathsAreEqualWhateverTheTrailingSeparatorOrCase()
        {
            Assert.True(SystemUtil.ArePathsEqual("/data/HP/ALM-Client/alm1152/", "/data/hp/alm-client/ALM1152"));
            Assert.False(SystemUtil.ArePathsEqual("/data/HP/ALM-Client/alm1152", "/data/HP/ALM-Client/alm11"));
            Assert.False(SystemUtil.ArePathsEqual("/data/HP/ALM-Client/alm1152", string.Empty));
        }

        [Fact]
        public void UnknownArtifactTypesHaveNoHandler()
        {
            Assert.Null(ArtifactHandlerFactory.GetHandler(typeof(string)));
        }
    }
}
