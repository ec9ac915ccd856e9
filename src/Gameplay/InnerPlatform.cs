/*
 * Answers the login challenge for the channel that Initialize picks when the platform API reports
 * an empty platform name. It hashes the account and token together, keys HMAC-MD5 with that digest
 * over the nonce, and sends a plain Response carrying the account bytes as identity. The digest is
 * returned.
 */
using System.Text;
using App.Layout;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;

namespace Gameplay
{
	public class InnerPlatform : PlatformObject
	{
		private Octets identity;

		private Octets passwordHash;

		public override ChannelType GetChannelType()
		{
			return ChannelType.Inner;
		}

		public override Octets BuildChallengeResponse(Challenge challenge, GLinkClient client)
		{
			MD5Hash md5 = new MD5Hash();
			// A null account or token becomes an empty string in the session before encoding,
			// since UTF8.GetBytes rejects null.
			if (NetworkSession.Instance().Account() == null)
			{
				NetworkSession.Instance().Account(string.Empty);
			}
			if (NetworkSession.Instance().Token() == null)
			{
				NetworkSession.Instance().Token(string.Empty);
			}
			string account = NetworkSession.Instance().Account();
			string token = NetworkSession.Instance().Token();
			byte[] accountBytes = Encoding.UTF8.GetBytes(account);
			byte[] tokenBytes = Encoding.UTF8.GetBytes(token);
			identity = new Octets();
			identity.replace(accountBytes);
			Octets hash = new Octets();
			hash.replace(tokenBytes);
			DebugLog.Log("_OnProtocol_Challenge handlered by InnerPlatformObject: name={0}, name.Length={1}", account, account.Length);
			HMAC_MD5Hash hmac = new HMAC_MD5Hash();
			// MD5 runs over the account bytes followed by the token bytes, that is over their
			// concatenation; Final then overwrites hash with the digest.
			md5.Update(identity);
			md5.Update(hash);
			md5.Final(hash);
			passwordHash = new Octets(hash);
			hmac.SetParameter(hash);
			hmac.Update(challenge.nonce);
			hmac.Final(hash);
			Response response = Protocol.Create(3) as Response;
			// identity holds the account bytes and is kept in the field as well as sent.
			response.identity = identity;
			response.response = hash;
			client.SendProtocol(response);
			return passwordHash;
		}
	}
}
