
/*
 * Message-bus request that carries a single TableKey for an attribute lookup, with a ToString that
 * shows the key.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  public class ISchemaService_GetAttributesRequest : Request
  {
    
    private TableKey _TableKey;
    public TableKey TableKey
    {
      get { return _TableKey; }
      set { _TableKey = value; }
    }
    
    public override string ToString()
    {
      // A null TableKey concatenates as an empty string, giving "{ TableKey = }".
      return "ISchemaService_GetAttributesRequest { TableKey = " + this.TableKey + "}";
    }
  }
}
