namespace CodeAnalysisAttribute
{
    using System;

    /// <summary>
    /// NDepend attribute to exclude classes from NDepend analysis
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.All)]
    public sealed class NDependExcludeAttribute : System.Attribute
    {
        /// <summary>
        /// Initializes a new instance of the NDependExcludeAttribute class
        /// </summary>
        public NDependExcludeAttribute()
        {
        }
    }
}
