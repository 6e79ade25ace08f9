using System.Dynamic;
using System.Security.Cryptography;

namespace TaltaBex
{
    // Used as a list of all properties that are Objects by Reference. Use for managing what happens when an object is deleted to catch and handle these cases.
    internal static class RoyalIDPropertyNames
    {
        /// <summary>
        /// Property names whose values hold another item's ID. Deleting an item has to check these
        /// names for references, so a new ID-reference property must be added here.
        /// </summary>
        internal static string[] PropertyNames = new string[] 
        { 
            "PreConnectTaskId" , 
            "CredentialId" , 
            "PostDisconnectTaskId" , 
            "KeySequenceId" , 
            "ManagementEndpointID" , 
            "SecureGatewayID" ,
            "GatewayCredentialID" , 
            "ProxyCredentialID" , 
            "RoyalServerCredentialID" , 
            "SecureGatewayCredentialID" 
        };
    }
}
