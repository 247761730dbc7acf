// GK.MVC is the framework's name before its rename to SELSAVIO.MVC; its files reach the one
// declaration through the project-wide using of SELSAVIO.MVC.
namespace SELSAVIO.MVC { }
namespace GK.MVC { }
namespace GK.MVC.Events { }
