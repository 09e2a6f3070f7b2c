/*
 * Names the two roles a user profile can be checked against.
 */
namespace JalvaTor.Framework.util.enumeration
{
    public enum UserRoleTitle
    {
        User,
        Administrator
    }
}
