// Stand-in for Unity's editor namespaces: seven scripts import them and use nothing from them,
// and the Unity editor can't be had here.
namespace UnityEditor { }
namespace UnityEditor.SceneManagement { }
