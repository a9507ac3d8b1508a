// Stands in for namespaces that the game imports with nothing used from them: DOTween
// (DG.Tweening), an inbox plug-in (RentaDex.Inbox), WhoIsRunningIt and lowlevel.
namespace DG.Tweening { }
namespace RentaDex.Inbox { }
namespace WhoIsRunningIt { }
namespace lowlevel { }
