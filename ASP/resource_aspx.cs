#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// resource_aspx 的默认代码生成文件。由于每次都要重新生成，所以请不要把代码放在这个文件中。需要定制的时候，请直接修改代码文件resource.aspx.cs中的类。
    /// </summary>
    public partial class resource_aspx : _resource {
        
        /// <summary>
        /// Profile 属性。
        /// </summary>
        /// <remarks>
        /// 自动生成。
        /// </remarks>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException unless the request's profile is a
                // DefaultProfile; "new" hides the base member to return it typed.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance 属性。
        /// </summary>
        /// <remarks>
        /// 自动生成。
        /// </remarks>
        protected new global_asax ApplicationInstance {
            get {
                // This cast likewise throws unless the running application instance is a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
}

#pragma warning restore 1591
