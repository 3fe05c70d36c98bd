/*
 * Adds a ResourceManager extension that looks up a resource by the name of a property picked with
 * a lambda, then formats it with the invariant culture.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Globalization;
using System.Resources;

namespace Nortadex.Drivers.FusionGC.Resource 
{
    public static class ResourcesHelper
    {
        /// <summary>
        /// Returns the invariant-culture resource string named after the given property, formatted with the given arguments.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "It is not working with LambdaExpression")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "It simplifies the code")]
        public static string GetEnglishResource<T>(this ResourceManager resourceManager, Expression<Func<T>> property, params object[] args)
        {
            // The lambda body must be a member access such as () => Resources.Name; any other body
            // makes this cast throw InvalidCastException.
            string propertyName = ((MemberExpression)property.Body).Member.Name;

            return string.Format(CultureInfo.InvariantCulture, resourceManager.GetString(propertyName,CultureInfo.InvariantCulture), args);
        }
    }
}
