/*
 * Defines an unloadable assembly load context whose Load returns null for every name, so
 * resolution falls back to the default context.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtrePreview
{
    public class CollectibleAssemblyLoadContext : System.Runtime.Loader.AssemblyLoadContext
    {
        public CollectibleAssemblyLoadContext()
            : base(isCollectible: true)
        {
        }

        protected override System.Reflection.Assembly Load(System.Reflection.AssemblyName assemblyName)
        {
            return null!;
        }
    }
}
