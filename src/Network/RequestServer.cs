/*
 * Sends JSON requests to a game server as a single "reqdata" form field and reports each reply
 * through an event. Control data is sent as plain JSON. Coupon and purchase-verification payloads
 * are encrypted with 256-bit-block Rijndael in CBC mode and Base64-encoded, and their replies are
 * decrypted the same way. A coroutine waits for each request, raises the matching event with the
 * id and the reply text (empty on error), then disposes the request.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;
using System;
using System.Text;

public class RequestServer : Singleton<RequestServer> {
	
	/// <summary>
	/// The next verification id, starting at 1. Each requestInappReceipt call takes the current
	/// value and then increments it, so ids are unique within this instance.
	/// </summary>
	private int _verificationRequestID = 1;
	public int verificationRequestID {
		get { return _verificationRequestID; }
	}
	
	/// <summary>
	/// Maps each verification id to a flag that requestInappReceipt sets to false when the request
	/// is sent. Other code can read or replace the dictionary through the property.
	/// </summary>
	private Dictionary<int, bool> _isProvideDic = new Dictionary<int, bool>();
	
	public Dictionary<int, bool> isProvideDic {
		get { return _isProvideDic; }
		set { _isProvideDic = value; }
	}
	
	public delegate void HttpRequestDelegate(int id, string resData);
	
	public event HttpRequestDelegate OnHttpRequest;
	public event HttpRequestDelegate OnHttpRequestCoupon;
	public event HttpRequestDelegate OnHttpRequestVerification;

	public void requestControlData() {
		WWWForm form = new WWWForm ();

		JsonData jd = new JsonData ();
		jd ["type"] = 2;
		
		string jsonStr = jd.ToJson ();
		
		Debug.Log ("REQUEST DATA = " + jsonStr);
		form.AddField ("reqdata", jsonStr);
		
		WWW request = new WWW ("http://game-server.example/promotion/control_data.php", form);
		// Control and coupon requests always report id 1, so listeners cannot tell two overlapping
		// requests apart by id.
		StartCoroutine(WaitForRequest (1, request));
	}
	
	public void requestCoupon(string coupon) {
		WWWForm form = new WWWForm ();
		
		JsonData jd = new JsonData ();
		jd ["coupon"] = coupon;
		
		string jsonStr = jd.ToJson ();
		string encryptStr = encrypt (jsonStr);
		
		Debug.Log ("COUPON REQUEST DATA = " + encryptStr);
		form.AddField ("reqdata", encryptStr);
		
		WWW request = new WWW ("http://game-server.example/promotion/coupon.php", form);
		StartCoroutine(WaitForCouponRequest (1, request));
	}

	public int requestInappReceipt(int itemIndex, string signdata, string signature) {
		WWWForm form = new WWWForm ();

		JsonData jd = new JsonData ();
		string uuid = GameData.getInstance().uuid;
		string market = "googleplay";

		jd["gameid"] = "002";
		jd ["itemIndex"] = itemIndex;
		jd ["uuid"] = uuid;
		// The item index is cast to INAPP_ID to look up the price. An index with no entry in
		// priceDic throws before any request is sent.
		jd ["price"] = GameData.getInstance ().priceDic[(GameData.INAPP_ID)itemIndex];
		jd ["currency"] = "KRW";
		jd ["market"] = market;
		jd ["gamever"] = "1.1.2";
		jd ["signdata"] = signdata;
		jd ["signature"] = signature;

		string jsonStr = jd.ToJson ();
		string encryptStr = encrypt (jsonStr);

		Debug.Log ("PROMO CODE REQUEST DATA = " + encryptStr);
		form.AddField ("reqdata", encryptStr);

		WWW request = new WWW ("http://game-server.example/verification/verification_android.php", form);
		// The id is captured before the increment, so the returned value, the dictionary key and
		// the id passed to the coroutine all match.
		int returnValue = _verificationRequestID;
		_isProvideDic [returnValue] = false;
		_verificationRequestID++;
		StartCoroutine(WaitForRequestVerification (returnValue, request));
		return returnValue;
	}

	// 컨트롤 데이터 (http 통신)
	private IEnumerator WaitForRequest(int id, WWW www){
		
		yield return www;
		
		// With no subscriber, the reply is dropped, but the request is still disposed.
		bool hasCompleteListener = OnHttpRequest != null;
		
		if (hasCompleteListener) { 
			string resData = string.Empty;
			if (www.error == null){
				resData = www.text;
			}
			OnHttpRequest(id, resData);
		}
		
		www.Dispose ();
	}
	
	// 쿠폰 (http 응답)
	private IEnumerator WaitForCouponRequest(int id, WWW www){
		
		yield return www;

		bool hasCompleteListener = OnHttpRequestCoupon != null;
		
		if (hasCompleteListener) { 
			Debug.Log ("COUPON RESPONSE DATA = " + www.text);
			string resData = string.Empty;
			if (www.error == null){
				// Only successful replies are decrypted. The body must be valid Base64, otherwise
				// Convert.FromBase64String throws inside the coroutine and the event is not
				// raised.
				resData = decript(www.text);
			} else {
				Debug.Log ("COUPON RESPONSE ERROR = " + www.error.ToString());
			}
			OnHttpRequestCoupon(id, resData);
		}
		
		www.Dispose ();
	}
	
	// (구글) 인앱 구매 (http 응답)
	private IEnumerator WaitForRequestVerification(int id, WWW www){
		yield return www;
		
		bool hasCompleteListener = OnHttpRequestVerification != null;
		
		if (hasCompleteListener) { 
			string resData = string.Empty;
			if (www.error == null){
				resData = decript(www.text);
			}
			OnHttpRequestVerification(id, resData);
		}
		
		www.Dispose ();
	}

	private string _getKey() {
		return "REPLACE_WITH_KEY";
	}
	
	private string _getIV() {
		return "REPLACE_WITH_THIRTY_TWO_CHAR_IV_";
	}

	/// <summary>
	/// UTF-8 text is encrypted with PKCS7 padding and the result is returned as Base64. decript
	/// reverses this with the same key, IV and settings, so any change here must be mirrored there.
	/// </summary>
	private string encrypt(string text) {
		
		string key = _getKey ();
		string iv = _getIV ();
		
		byte[] _key = System.Text.Encoding.UTF8.GetBytes (key);
		byte[] _iv = System.Text.Encoding.UTF8.GetBytes (iv);
		byte[] encrypted;
		using (RijndaelManaged encryptor = new RijndaelManaged()) {
			try {
				encryptor.Padding = PaddingMode.PKCS7;
				encryptor.Mode = CipherMode.CBC;
				// KeySize and BlockSize of 256 bits mean the UTF-8 key and IV bytes are each
				// expected to be 32 bytes long.
				encryptor.KeySize = 256;
				encryptor.BlockSize = 256;
				encryptor.Key = _key;
				encryptor.IV = _iv;
				
				using (MemoryStream msEncrypt = new MemoryStream()) {
					using (CryptoStream csEncrypt = new CryptoStream(
						msEncrypt, encryptor.CreateEncryptor(_key, _iv),
						CryptoStreamMode.Write)) {
						using (StreamWriter swEncrypt = new StreamWriter(csEncrypt)) {
							swEncrypt.Write(text); 
							swEncrypt.Flush();
							// FlushFinalBlock writes the last padded block. Without it, the memory
							// stream would be missing the final block when read.
							csEncrypt.FlushFinalBlock(); 
						}
						// MemoryStream.ToArray still returns the bytes even after disposing the
						// writer has closed the underlying streams.
						encrypted = msEncrypt.ToArray(); 
					}
				}
			} finally {
				
				// Clear releases the key material held by the cipher object, even when an
				// exception is thrown.
				encryptor.Clear();
			}
		}
		
		return Convert.ToBase64String(encrypted);
	}

	private string decript(string text) {

		byte[] encrypted = Convert.FromBase64String (text);
		string message = string.Empty;
		
		UTF8Encoding encoding = new UTF8Encoding(); 
		byte[] _key = encoding.GetBytes(_getKey ());
		byte[] _iv = encoding.GetBytes(_getIV ());
		
		using (RijndaelManaged decryptor = new RijndaelManaged()) {
			try {
				decryptor.Padding = PaddingMode.PKCS7;
				decryptor.Mode = CipherMode.CBC;
				decryptor.KeySize = 256;
				decryptor.BlockSize = 256;
				decryptor.Key = _key;
				decryptor.IV = _iv;
				
				using (MemoryStream msDecrypt = new MemoryStream(encrypted)) {
					using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor.CreateDecryptor(_key, _iv),
					                                                 CryptoStreamMode.Read)) {
						using (StreamReader srDecrypt = new StreamReader(csDecrypt)) {
							// Only the first line of the decrypted text is returned. An empty
							// plaintext yields null rather than an empty string.
							message = srDecrypt.ReadLine();
						}
					}
				}
			} finally {
				decryptor.Clear();
			}
		}
		
		return message;
	}
}
