// Replacement for another maker's JSON plugin: startpageScript imports its namespace and uses nothing
// from it, so only the namespace is declared.
namespace Assets.UniStorm.Boomlagoon.JSON
{
}
