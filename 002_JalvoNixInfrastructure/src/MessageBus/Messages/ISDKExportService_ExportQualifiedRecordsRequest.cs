/*
 * Message-bus request for a qualified-records export, holding an InfoscapeKey and an export Guid
 * behind plain get/set properties, and a ToString that prints both values.
 */
using System;



using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  public class ISDKExportService_ExportQualifiedRecordsRequest : Request
  {
    
    private InfoscapeKey _InfoscapeKey;

    private Guid _ExportId;
    public InfoscapeKey InfoscapeKey
    {
      get { return _InfoscapeKey; }
      set { _InfoscapeKey = value; }
    }

    public Guid ExportId
    {
      get { return _ExportId; }
      set { _ExportId = value; }
    }
    
    public override string ToString()
    {
      // The formatted text carries the class name first, which keeps it distinct from the other
      // export requests. A null key concatenates as an empty string instead of throwing.
      return "ISDKExportService_ExportQualifiedRecordsRequest { " +
        "InfoscapeKey = " + this.InfoscapeKey + "," +
        "ExportId = " + this.ExportId + "}"; ;
    }
  }
}
