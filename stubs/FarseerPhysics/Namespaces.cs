// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
// The game imports these namespaces but uses none of their types.
namespace FarseerPhysics.Collision { }
namespace FarseerPhysics.Factories { }
namespace FarseerPhysics.Dynamics.Joints { }
namespace FarseerPhysics.Controllers { }
