// Namespaces that files import with `using` but take no type from. They are declared empty here
// so those imports resolve. (No Shared.Core.Services.Extensions/Interfaces/Models: the relative
// `using Extensions;` and `Models.` names inside Shared.Core.Services must keep binding to
// Shared.Core.Extensions and Shared.Core.Models.)
namespace Shared.Core.Client.Requests { }
namespace Shared.Core.Common { }
namespace Shared.Core.Constants { }
namespace Shared.Core.Data { }
namespace Shared.Core.Dtos { }
namespace Shared.Core.Enums { }
namespace Shared.Core.Events { }
namespace Shared.Core.Messages { }
namespace Shared.Core.Models.Authentication { }
namespace Shared.Core.Models.Dtos.PosPay { }
namespace Shared.Core.Models.Extensions { }
namespace Shared.Core.Models.Security { }
namespace Shared.Core.Models.Services { }
namespace Shared.Core.Repositories { }
namespace Shared.Core.ServiceResponses.v1 { }
namespace Shared.Core.Services.Http { }
namespace Shared.Core.ServicesClient { }
namespace Shared.Core.State { }
namespace Shared.Core.Themes.Helper { }
namespace Shared.Core.Validators { }
namespace Shared.Core.Views.DataTemplates { }
