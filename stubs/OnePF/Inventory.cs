// Stand-in for OpenIAB's Inventory: the purchases owned and not yet consumed. The game starts
// billing without an inventory check, so none is ever reported; the type carries the event's
// signature.
namespace OnePF
{
    public class Inventory
    {
    }
}
