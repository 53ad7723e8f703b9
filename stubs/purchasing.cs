// A plain stand-in for the billing service: its namespaces, empty, for game_manager's using lines.
// No purchase is made here: the remove-ads purchase stays unpaid unless a test's own call sets it.
namespace Stores {}

namespace UnityEngine.Purchasing {}
