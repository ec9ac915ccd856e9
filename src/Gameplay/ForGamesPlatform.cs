/*
 * Builds the challenge response for this SDK channel. The session token is MD5-hashed, the digest
 * keys an HMAC-MD5 over the challenge nonce, and the HMAC is sent in a WebResponse with an empty
 * user id. The digest is returned. SetSessionToken keeps a token and hands it to the platform API,
 * while BuildChallengeResponse reads its token from NetworkSession.
 */
using System.Text;
using App.Layout;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;
using UnityEngine;

namespace Gameplay
{
	public class ForGamesPlatform : PlatformObject
	{
		private Octets passwordHash;

		private string sessionToken;

		/// <summary>
		/// Stores the token in this object and also sets it as the platform API's access token.
		/// </summary>
		public void SetSessionToken(string token)
		{
			sessionToken = token;
			ApiManager.PlatformApi.SetAccessToken(token);
		}

		public override ChannelType GetChannelType()
		{
			return ChannelType.Sdk;
		}

		public new static OsType IsLoggedIn()
		{
			return OsType.Mobile;
		}

		public override Octets BuildChallengeResponse(Challenge challenge, GLinkClient client)
		{
			MD5Hash md5 = new MD5Hash();
			// A null account or token is replaced in the session by an empty string, so the UTF-8
			// encoding below never receives null.
			if (NetworkSession.Instance().Account() == null)
			{
				NetworkSession.Instance().Account(string.Empty);
			}
			if (NetworkSession.Instance().Token() == null)
			{
				NetworkSession.Instance().Token(string.Empty);
			}
			string token = NetworkSession.Instance().Token();
			byte[] tokenBytes = Encoding.UTF8.GetBytes(token);
			Octets hash = new Octets();
			hash.replace(tokenBytes);
			DebugLog.Log("_OnProtocol_Challenge For ForGames sdk");
			HMAC_MD5Hash hmac = new HMAC_MD5Hash();
			// The token bytes in hash are hashed and overwritten by the digest, and the digest
			// then keys the HMAC, whose result overwrites hash again.
			md5.Update(hash);
			md5.Final(hash);
			passwordHash = new Octets(hash);
			hmac.SetParameter(hash);
			hmac.Update(challenge.nonce);
			hmac.Final(hash);
			WebResponse response = Protocol.Create(1000) as WebResponse;
			response.server_id = NetworkSession.Instance().ProfileIndex();
			// The user id field is left empty on this channel; the token field carries the shared
			// account's token instead.
			response.userid = new Octets(string.Empty);
			response.response = hash;
			response.timestamp = (int)WatchDog.GetTime();
			response.melvotix_userid = 0;
			response.from_zone = 0;
			response.from_aid = 0;
			response.fatigue = 0;
			response.token = new Octets(Encoding.UTF8.GetBytes(GetInstance().GetUserAccount().Token));
			response.agent = new Octets(Encoding.UTF8.GetBytes("linetl"));
			response.appid = 2004;
			response.os_type = (int)IsLoggedIn();
			Debug.Log("Got Here!");
			response.unique_device_identity = new Octets(Encoding.UTF8.GetBytes(PatchConfig.DeviceId));
			client.SendProtocol(response);
			return passwordHash;
		}
	}
}
