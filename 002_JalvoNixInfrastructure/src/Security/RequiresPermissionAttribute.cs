/*
 * Marks a method as requiring a TablePermission. AllowMultiple lets one method carry several of
 * these, each holding one read-only permission.
 */
using System;

namespace JalvoNix.Infrastructure.Security
{
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
  public class RequiresPermissionAttribute : Attribute
  {
    private readonly TablePermission _tablePermission;
    public RequiresPermissionAttribute(TablePermission tablePermission) => _tablePermission = tablePermission;

    public TablePermission TablePermission => _tablePermission;
  }
}
