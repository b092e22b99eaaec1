/*
 * A value-type token identified by a string id, normally a new GUID, plus an invalid flag,
 * serialized as a data contract. Equality and hashing look only at the id, so the flag never
 * affects comparison.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Security
{
  /// <summary>
  /// An Authentication token.
  /// </summary>
  [DataContract(Name = "AuthenticationToken", Namespace = "JalvoNix")]
  [DebuggerDisplay("AuthenticationToken {DebuggerDisplay}")]
  public struct AuthenticationToken
  {
    /// <summary>
    /// These fields are the data contract members. Outside the assembly, only the factory methods
    /// and static tokens can set them.
    /// </summary>
    [DataMember]
    internal string _guid;
    [DataMember]
    internal bool _isInvalid;
    /// <summary>
    /// Default and Invalid use fixed readable ids, so no token created from a GUID string equals
    /// them.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1805:DoNotInitializeUnnecessarily", Justification = "We need default ids for use a values in switch statements, etc.")]
    public static readonly AuthenticationToken Default = new AuthenticationToken("DefaultAuthenticationToken", false);
    public static readonly AuthenticationToken Invalid = new AuthenticationToken("InvalidAuthenticationToken", true);

    public static AuthenticationToken CreateToken()
    {
      System.Guid guid = System.Guid.NewGuid();
      var token = new AuthenticationToken(guid.ToString(), false);
      return token;
    }

    /// <summary>
    /// The isInvalid flag is stored as given, but == ignores it. So FromGuid(g, true) ==
    /// FromGuid(g, false) is true.
    /// </summary>
    public static AuthenticationToken FromGuid(System.Guid guid, bool isInvalid) => new AuthenticationToken(guid.ToString(), isInvalid);

    private AuthenticationToken(string guid, bool isInvalid)
    {
      _guid = guid;
      _isInvalid = isInvalid;
    }

    public string Guid => _guid;
    public bool IsInvalid => _isInvalid;

    public override int GetHashCode()
    {
      // default(AuthenticationToken) has a null id and hashes to 0.
      if (_guid == null)
        return 0;
      return _guid.GetHashCode();
    }

    public string DebuggerDisplay => string.Format("AuthenticationToken: {0}", _guid);

    public static bool operator ==(AuthenticationToken key1, AuthenticationToken key2)
    {
      return key1._guid == key2._guid;
    }

    public static bool operator !=(AuthenticationToken key1, AuthenticationToken key2)
    {
      return key1._guid != key2._guid;
    }

    public override bool Equals(object obj)
    {
      // A boxed token compares by id, like ==. Any other object goes to ValueType.Equals, which
      // returns false for a different type.
      if (obj is AuthenticationToken)
      {
        AuthenticationToken key = (AuthenticationToken)obj;
        return this == key;
      }

      return base.Equals(obj);
    }

    public override string ToString()
    {
      return DebuggerDisplay;
    }
  }
}
