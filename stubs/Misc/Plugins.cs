// Stand-in for plug-ins the game only imports (DG.Tweening, DarkTonic.MasterAudio(.Examples), CI.QuickSave, UnityEngine.Networking): one empty type each so the namespaces exist.
namespace DG.Tweening { public class Sequence { } }

namespace DarkTonic.MasterAudio { public class MasterAudio { } }

namespace DarkTonic.MasterAudio.Examples { public class MasterAudioExamples { } }

namespace CI.QuickSave { public class QuickSaveReader { } }

namespace UnityEngine.Networking { public class UnityWebRequest { } }
