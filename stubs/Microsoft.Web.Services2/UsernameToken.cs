// Stand-in do WSE 2.0 (Microsoft.Web.Services2), que nenhum registro de pacotes serve: só o que o
// plug-in usa, um UsernameToken com o seu Id.
using System;

namespace Microsoft.Web.Services2.Security.Tokens
{
	public enum PasswordOption
	{
		SendNone
	}

	public class UsernameToken
	{
		public UsernameToken(string username, string password, PasswordOption passwordOption)
		{
			Id = "SecurityToken-" + Guid.NewGuid().ToString();
		}

		public string Id { get; private set; }
	}
}
