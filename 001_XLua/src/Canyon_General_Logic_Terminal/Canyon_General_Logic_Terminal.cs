// The namespace SocialAccountChecker names in a using line; none of its classes is used.
namespace Canyon_General_Logic_Terminal
{
}
