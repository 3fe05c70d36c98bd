namespace CodeAnalysisAttribute
{
    /// <summary>Spécifique NDepend.</summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class NDependExcludeAttribute : System.Attribute
    {
    }
}
