/// <summary>
/// UniClipboard のクリップボード実装。
/// </summary>
interface IBoard {
	void SetText(string str);
	string GetText();
}
