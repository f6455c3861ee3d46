/*
 * Checks that each named dependency is embedded as a resource whose bytes load as an assembly of
 * that same name.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace Welnevel.Ted.Installer.Tests
{
  public class EmbeddedAssembliesTests
  {
    [Fact]
    public void ExecutableCarriesItsDependenciesUnderTheResolverNames()
    {
      foreach (var name in new[] { "Newtonsoft.Json", "DevExpress", "SendGrid" })
      {
        // A missing resource gives a null stream, so the test fails at CopyTo.
        using (var stream = typeof(InstallManager).Assembly.GetManifestResourceStream("Welnevel.Ted.Installer.EmbeddedAssemblies." + name + ".dll"))
        {
          var data = new MemoryStream();
          stream.CopyTo(data);
          Assert.Equal(name, Assembly.Load(data.ToArray()).GetName().Name);
        }
      }
    }
  }
}
