/*
 * Turns configuration JSON arrays into buff entries: element 0 becomes the integer Id, and each
 * later element becomes, in order, a float in Args.
 */
namespace GameConfig.perk
{

/// <summary>
/// 装备效果: [buffId, 参数...]
/// </summary>
public sealed class BuffId
{
    public readonly int Id;
    public readonly float[] Args;

    public BuffId(Newtonsoft.Json.Linq.JArray arr)
    {
        Id = (int)arr[0];
        // For example, [7, 0.5, 2] gives Id 7 and Args {0.5, 2}, and [7] gives an empty Args.
        Args = new float[arr.Count - 1];
        for (int i = 1; i < arr.Count; i++)
        {
            Args[i - 1] = (float)arr[i];
        }
    }

    public static System.Collections.Generic.List<BuffId> FromJson(System.Collections.Generic.List<Newtonsoft.Json.Linq.JArray> arrs)
    {
        return arrs.ConvertAll(a => new BuffId(a));
    }
}

}
