[global::System.Serializable]
public class backAndroid : global::UnityEngine.MonoBehaviour {
    public backAndroid() {
    }
    public virtual void Update() {
        if (global::UnityEngine.Input.GetKeyDown(global::UnityEngine.KeyCode.Escape)) global::UnityEngine.Application.LoadLevel("Home");
    }
    public virtual void Main() {
    }
}
