/*
 * Finds a profile picture in Firebase Storage in two steps. Download asks the storage reference
 * for a download URL, then Fetch loads that URL with WWW as a coroutine on the scene's
 * Manager-tagged instance. A failure at either step reaches onComplete as null. Upload sends the
 * signed-in user's small profile texture to profile/{id}.png and does nothing when signed out or
 * when there is no texture.
 */
using System;
using System.Collections;
using Firebase.Storage;
using UnityEngine;

/// <summary>
/// プロフィール画像の Firebase Storage への保存と取得。ユーザーは profile/{firebaseId}.png、
/// CPU は別の storage の cpu/{番号}.png。取得できなければ null を返す。
/// </summary>
public class FirebaseStorageIO : MonoBehaviour {

	/// <summary>
	/// CPU pictures live in a separate storage bucket from user pictures.
	/// </summary>
	const string CPUStorageURL = "gs://monotone-cpu.appspot.com";

	private static FirebaseStorageIO manager;
	public static FirebaseStorageIO Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<FirebaseStorageIO>();
		}
		return manager;
	}

	public void CPUProfileDownload(int cpuIndex, Action<Texture2D> onComplete) {
		Download(FirebaseStorage.GetInstance(CPUStorageURL).GetReference("cpu/" + cpuIndex + ".png"), onComplete);
	}

	public static void ProfileDownload(string firebaseId, Action<Texture2D> onComplete) {
		Instance().Download(ProfileRef(firebaseId), onComplete);
	}

	/// <summary>
	/// TextureScaleAdjuster が作った小さい画像を自分の場所に上げる。
	/// </summary>
	public static void ProfileUpload() {
		var texture = UserInfoManager.Instance().profileSmallImageTexture;
		if (!FirebaseLogin.IsLogined() || texture == null) {
			return;
		}
		ProfileRef(FirebaseLogin.CurrentUserId()).PutBytesAsync(texture.GetRawTextureData());
	}

	static StorageReference ProfileRef(string firebaseId) {
		return FirebaseStorage.DefaultInstance.GetReference("profile/" + firebaseId + ".png");
	}

	void Download(StorageReference reference, Action<Texture2D> onComplete) {
		reference.GetDownloadUrlAsync().ContinueWith(task => {
			if (task.IsFaulted || task.IsCanceled) {
				onComplete(null);
				return;
			}
			StartCoroutine(Fetch(task.Result.ToString(), onComplete));
		});
	}

	IEnumerator Fetch(string url, Action<Texture2D> onComplete) {
		WWW www = new WWW(url);
		yield return www;
		// A failed download gives no picture.
		onComplete(string.IsNullOrEmpty(www.error) ? www.texture : null);
	}
}
