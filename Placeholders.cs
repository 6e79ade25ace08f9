namespace TaltaBex {
public class RoyalManagementConnection : RoyalConnection { public RoyalManagementConnection(RoyalStore s):base(s){} 
 protected static new System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties; protected static new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty> PasswordProperties; }
public class RoyalSSHConnection : RoyalConnection { public RoyalSSHConnection(RoyalStore s):base(s){} public string Fingerprint{get;set;} public string PrivateKeyPath{get;set;} public string Passphrase{get;set;} }
public class RoyalPowerShellConnection : RoyalConnection { public RoyalPowerShellConnection(RoyalStore s):base(s){} }
public class RoyalHyperVConnection : RoyalConnection { public RoyalHyperVConnection(RoyalStore s):base(s){} }
public class RoyalGatewayBase : RoyalBase { public RoyalGatewayBase(RoyalStore s):base(s){} public int SecureGatewayCredentialMode{get;set;} public System.Guid SecureGatewayCredentialID{get;set;} public string SecureGatewayCredentialName{get;set;} public string SecureGatewayUsername{get;set;} public string SecureGatewayPassword{get;set;}
 protected static new System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties; protected static new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty> PasswordProperties; }
public class RoyalSecureGateway : RoyalGatewayBase { public RoyalSecureGateway(RoyalStore s):base(s){} }
}
