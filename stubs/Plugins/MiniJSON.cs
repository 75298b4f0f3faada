// Stand-in for MiniJSON: the scripts only import its namespace, so a plain placeholder type.
namespace MiniJSON
{
    public static class Json { }
}
