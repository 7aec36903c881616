/*
 * Coroutines that fetch social-network profile data by id. Two download the square profile picture
 * onto a friend entry or a raw image. One requests the name from the Graph API and reports it
 * through a callback. A null or empty id makes each of them do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
	public class FacebookUtils
	{
		public static IEnumerator LoadUserImage(string facebookId, FacebookFriend target)
		{
			if (string.IsNullOrEmpty(facebookId))
			{
				yield break;
			}
			// Outside the editor the picture comes from the Graph API for this id, while the
			// editor loads a fixed image instead.
			WWW request = new WWW((!Application.isEditor) ? ("https://graph.facebook.com/" + facebookId + "/picture?type=square") : "https://images.example/profile/avatar_400x400.jpg");
			yield return request;
			// A failed download leaves the avatar as it was.
			if (string.IsNullOrEmpty(request.error))
				target.Avatar = request.texture;
		}

		public static IEnumerator LoadUserImage(string facebookId, RawImage targetImage)
		{
			if (string.IsNullOrEmpty(facebookId))
			{
				yield break;
			}
			WWW request = new WWW((!Application.isEditor) ? ("https://graph.facebook.com/" + facebookId + "/picture?type=square") : "https://images.example/profile/avatar_400x400.jpg");
			yield return request;
			if (string.IsNullOrEmpty(request.error))
				targetImage.texture = request.texture;
		}

		public static IEnumerator LoadUserName(string facebookId, Action<string> onComplete)
		{
			if (!string.IsNullOrEmpty(facebookId))
			{
				FB.API(facebookId + "?fields=name", HttpMethod.GET, delegate(IGraphResult result)
				{
					if (result == null)
					{
						Debug.LogError("Null Response");
						// Failures reach onComplete as text in place of a name.
						onComplete("Null Response");
					}
					else if (!string.IsNullOrEmpty(result.Error))
					{
						Debug.LogError("Error - Check log for details");
						onComplete("Error Response:\n" + result.Error);
					}
					else if (result.Cancelled)
					{
						Debug.LogError("Cancelled - Check log for details");
						onComplete("Cancelled Response:" + result.RawResult);
					}
					else if (!string.IsNullOrEmpty(result.RawResult))
					{
						Debug.Log("Success - Check log for details");
						Dictionary<string, string> dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(result.RawResult);
						if (dictionary.ContainsKey("name"))
						{
							onComplete(dictionary["name"]);
						}
						else
						{
							onComplete("wrong json");
						}
					}
				});
			}
			// The coroutine ends at once, and onComplete runs later from the API callback. It is
			// never called when the raw result is empty and there is no error or cancel.
			yield break;
		}
	}
}
