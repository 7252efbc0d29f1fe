using System.Collections.Generic;

/// <summary>
/// List pool.
/// </summary>
static class ListPool<T>
{
    // Object pool to avoid allocations.
    private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, l => l.Clear());

    public static List<T> Get()
    {
        return s_ListPool.Get();
    }

    /// <summary>
    /// Released lists are cleared, so the next Get returns an empty list.
    /// </summary>
    public static void Release(List<T> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}
