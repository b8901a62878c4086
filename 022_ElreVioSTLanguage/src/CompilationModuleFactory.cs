/*
 * Supplies a new CompilationModule each time a module is requested.
 */
using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage
{
    public static class CompilationModuleFactory
    {
        public static ICompilationModule CreateModule()
        {
            return new CompilationModule();
        }
    }
}
