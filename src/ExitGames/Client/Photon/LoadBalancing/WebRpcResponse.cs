using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon.LoadBalancing
{
    public class WebRpcResponse
    {
        /// <summary>
        /// Each missing key makes TryGetValue set value to null, so that property ends up null
        /// rather than keeping the previous key's value.
        /// </summary>
        public WebRpcResponse(OperationResponse response)
        {
            // read out "directly accessible" values
            object value;

            response.Parameters.TryGetValue(ParameterCode.UriPath, out value);
            this.Name = value as string;

            response.Parameters.TryGetValue(ParameterCode.WebRpcReturnCode, out value);
            // The return code arrives boxed as a byte; -1 means the response carried none.
            this.ReturnCode = value != null ? (byte)value : -1;

            response.Parameters.TryGetValue(ParameterCode.WebRpcParameters, out value);
            this.Parameters = value as Dictionary<string, object>;

            response.Parameters.TryGetValue(ParameterCode.WebRpcReturnMessage, out value);
            this.DebugMessage = value as string;
        }

        /// <summary>Name of the WebRpc that was called.</summary>
        public string Name { get; private set; }

        /// <summary>ReturnCode of the WebRpc.</summary>
        public int ReturnCode { get; private set; }

        /// <summary>Message from the WebRpc service. Will often be null or empty.</summary>
        public string DebugMessage { get; private set; }

        /// <summary>Other values from the WebRpc response.</summary>
        public Dictionary<string, object> Parameters { get; private set; }

        /// <summary>
        /// Layout is Name=ReturnCode: Parameters "DebugMessage", so a call Save with code 0 prints
        /// Save=0: then the parameters and the quoted message.
        /// </summary>
        public string ToStringFull()
        {
            return string.Format("{0}={2}: {1} \"{3}\"", this.Name, SupportClass.DictionaryToString(this.Parameters), this.ReturnCode, this.DebugMessage);
        }
    }
}
