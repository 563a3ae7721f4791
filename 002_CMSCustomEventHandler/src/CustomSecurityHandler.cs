using CMS.GlobalEventHelper;

namespace CMS.CustomEventHandler
{
  /// <summary>
  /// CustomSecurityHandler class. It is expected this class shall only be modified by merge tool.
  /// </summary>
  public class CustomSecurityHandler : AbstractSecurityHandler
  {
    #region "Methods"

    /// <summary>
    /// User is authenticated agains the application's credentials.
    /// </summary>
    /// <param name="userInfo">User which is currently being authenticated agains the application's credentials</param>
    /// <param name="username">Given user name</param>
    /// <param name="password">Given password</param>
    /// <returns>Returns user info object</returns>
    public override object OnAuthentication(object userInfo, string username, string password)
    {
        // The object returned here is what the caller receives as the authenticated user, so
        // handing back userInfo unchanged keeps the system's own credential check in force.
        // Returning a different object would replace the user for the rest of the sign-in.
        return userInfo;
    }


    /// <summary>
    /// System checked, whether the regular user has permissions to work with the given web site resource.
    /// </summary>
    /// <param name="userInfo">User which is currently being checked, whether the regular user has permissions to work with the given web site resource</param>
    /// <param name="resourceName">Web site resource code name</param>
    /// <param name="authorized">Indicates, whether the user has permissions for the particular web site resource</param>
    /// <returns>Returns boolean permission flag</returns>
    public override bool OnResourceAuthorization(object userInfo, string resourceName, bool authorized)
    {
        // The incoming flag is the system's own decision for this resource, and passing it through
        // leaves that decision standing. Returning true would grant access the system refused, and
        // returning false would deny it.
        return authorized;
    }


    /// <summary>
    /// System checked, whether the user has permissions for the given class.
    /// </summary>
    /// <param name="userInfo">User which is currently being checked, whether the regular user has permissions for the given class.</param>
    /// <param name="className">Class name code name</param>
    /// <param name="authorized">Indicates, whether the user has permissions for the particular class name</param>
    /// <returns>Returns boolean permission flag</returns>
    public override bool OnClassNameAuthorization(object userInfo, string className, bool authorized)
    {
        // As with resources, the returned value becomes the permission result for this class name,
        // so returning the incoming flag keeps the system's answer.
        return authorized;
    }


    /// <summary>
    /// System checked, whether the user has permissions for the given tree node.
    /// </summary>
    /// <param name="userInfo">User which is currently being checked, whether the regular user has permissions for the given tree node.</param>
    /// <param name="nodeId">Tree node ID</param>
    /// <param name="authorized">Indicates, whether the user has permissions for the particular tree node</param>
    /// <returns>Returns boolean permission flag</returns>
    public override bool OnTreeNodeAuthorization(object userInfo, int nodeId, bool authorized)
    {
        // The returned value decides access to the node with this ID, and passing authorized
        // through leaves the system's check in effect for every node.
        return authorized;
    }

    #endregion
  }
}
