/*
 * Parses a URL-like message string into its scheme, path and query arguments. Text before the
 * first "://" becomes the scheme, and the remainder is split on "?", "&" and "=".
 */
using System.Collections.Generic;
using UnityEngine;

public struct UniWebViewMessage {
	public string rawMessage { get; private set; }
	public string scheme { get; private set; }
	public string path { get; private set; }
	public Dictionary<string, string> args { get; private set; }

	public UniWebViewMessage(string rawMessage) : this() {
		this.rawMessage = rawMessage;

		var separator = new string[]{"://"};
		var schemeSplit = rawMessage.Split(separator, System.StringSplitOptions.None);

		if (schemeSplit.Length >= 2) {
			scheme = schemeSplit[0];

			var address = string.Empty;
			for (var i = 1; i < schemeSplit.Length; i++) {
				address += schemeSplit[i];
			}

			var pathSplit = address.Split("?"[0]);
			// Trailing slashes are trimmed from the path, and any text after a second "?" is
			// dropped.
			path = pathSplit[0].TrimEnd("/"[0]);

			args = new Dictionary<string, string>();
			if (pathSplit.Length > 1) {
				var parameters = pathSplit[1];
				foreach (var arg in parameters.Split("&"[0])) {
					var argSplit = arg.Split("="[0]);
					// Pairs without "=" are skipped, a duplicate key keeps its last value, and
					// only values are unescaped.
					if (argSplit.Length > 1) {
						args[argSplit[0]] = WWW.UnEscapeURL(argSplit[1]);
					}
				}
			}
		} else {
			// Without "://", scheme, path and args all stay null.
			Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
		}
	}
}
