// The namespace Level2 names in a using line; none of its classes is used.
namespace Assets.CsObjects.Tables
{
}
