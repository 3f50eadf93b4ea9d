using UnityEngine;

public class UniClipboard {

    static IBoard _board;

    /// <summary>
    /// Created on first use and then kept: AndroidBoard on an Android device, which has the Java
    /// runtime it needs; EditorBoard everywhere else.
    /// </summary>
    static IBoard board {
        get {
            if (_board == null) {
#if UNITY_ANDROID && !UNITY_EDITOR
                _board = new AndroidBoard();
#else
                _board = new EditorBoard();
#endif
            }
            return _board;
        }
    }
    public static void SetText(string str) {
        Debug.Log("SetText");
        board.SetText(str);
    }
    public static string GetText() {
        return board.GetText();
    }

}

class EditorBoard : IBoard {
    public void SetText(string str) {
        GUIUtility.systemCopyBuffer = str;
    }

    public string GetText() {
        return GUIUtility.systemCopyBuffer;
    }
}

class AndroidBoard : IBoard {

    AndroidJavaClass cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");

    public void SetText(string str) {
        Debug.Log("Set Text At AndroidBoard: " + str);
        cb.CallStatic("setText", str);
    }

    public string GetText() {
        return cb.CallStatic<string>("getText");
    }
}
