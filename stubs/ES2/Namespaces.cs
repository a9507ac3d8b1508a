// Stands in for Easy Save 2's ES2Types and ES2Internal namespaces: imported by the game
// (VersionController.cs, StadiumScreen.cs) with nothing used from them.
namespace ES2Types { }
namespace ES2Internal { }
