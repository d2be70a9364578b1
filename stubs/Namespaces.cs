// Stands in for third-party and maker-framework namespaces that the code imports but takes nothing
// from; each only has to exist.
namespace Spine { }
namespace Holoville.HOTween { }
namespace DG.Tweening { }
namespace com.renrebex.tomcs.Gameplay.UI { }
namespace Renrebex.AdsAndAnalytics { }
namespace Renrebex.Feel.Enum { }
namespace Renrebex.Log { }
namespace Renrebex.Logging { }
namespace Renrebex.Music.Engine { }
namespace Renrebex.Promo.Reward { }
namespace Renrebex.Sound { }
namespace Renrebex.Tracking { }
namespace Renrebex.Util.Collections { }
namespace Renrebex.Util.Perf { }
