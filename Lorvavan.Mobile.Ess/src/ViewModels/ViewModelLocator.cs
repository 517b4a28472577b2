using System.Dynamic;
using System.Linq;
using System.Reflection;
using Lorvavan.Mobile.Bcl.Ioc;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    /// <summary>
    /// The view model locator.
    /// </summary>
    public class ViewModelLocator : DynamicObject
    {
        #region Fields

        /// <summary>
        /// The resolver.
        /// </summary>
        private static ViewModelResolver resolver;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the resolver.
        /// </summary>
        /// <value>The resolver.</value>
        public static ViewModelResolver Resolver
        {
            get
            {
                // Created on first access and then reused; the check is not locked, so two threads
                // racing here could each build one.
                if (resolver == null)
                {
                    resolver = new ViewModelResolver();
                }

                return resolver;
            }
        }

        #endregion

        #region Getters

        /// <summary>
        /// Gets the <see cref="T:Lorvavan.Mobile.Ess.ViewModels.ViewModelLocator"/> with the specified viewModelName.
        /// </summary>
        /// <param name="viewModelName">View model name.</param>
        public object this[string viewModelName]
        {
            get
            {
                // Every lookup goes through the resolver, so each binding by name asks the
                // container again.
                return Resolver.Resolve(viewModelName);
            }

        }

        /// <summary>
        /// Tries the get member.
        /// </summary>
        /// <returns><c>true</c>, if get member was tryed, <c>false</c> otherwise.</returns>
        /// <param name="binder">Binder.</param>
        /// <param name="result">Result.</param>
        public override bool TryGetMember(GetMemberBinder binder, out dynamic result)
        {
            // Lets a binding write Locator.SubmitIssueViewModel; the member name is used as the
            // type name, and true is always returned because a name that is not found throws
            // rather than reporting failure.
            result = this[binder.Name];
            return true;
        }
        #endregion
    }

    /// <summary>
    /// The view model resolver.
    /// </summary>
    public class ViewModelResolver
    {
        #region Private methods

        /// <summary>
        /// Gets the type from assembly.
        /// </summary>
        /// <param name="viewModelName">View model name.</param>
        private object GetTypeFromAssembly(string viewModelName)
        {
            // Only this resolver's own assembly is searched, so view models in other assemblies
            // cannot be found by name.
            var types = GetType().Assembly.GetTypes();
            // Matches on the short type name; First throws if no type has that name, and the first
            // match wins if two namespaces share it.
            var type = types.First(t => t.Name == viewModelName);

            return IocAdapter.Get(type);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Resolve the specified viewModelName.
        /// </summary>
        /// <param name="viewModelName">View model name.</param>
        public object Resolve(string viewModelName)
        {
            return GetTypeFromAssembly(viewModelName);
        }
        #endregion
    }
}
