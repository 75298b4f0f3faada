// Stand-in for the Talroto CSV/Excel/File helper libraries: the scripts only import their namespaces,
// so plain placeholder types.
namespace TalrotoCSV { public static class CSV { } }
namespace TalrotoExcel { public static class Excel { } }
namespace TalrotoFile { public static class FileTools { } }
