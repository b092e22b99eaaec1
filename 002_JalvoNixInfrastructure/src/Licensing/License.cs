/*
 * A plain holder for licence data: version bounds, date and duration, holder, id, hash and a
 * concurrent user limit.
 */
using System;

namespace JalvoNix.Infrastructure.Licensing
{
  public class License
  {
    public Version ReleaseVersion { get; set; }

    public Version MaxValidVersion { get; set; }

    public static Version MinValidVersion
    {
      get
      {
        // Each read builds a new Version with the fixed value 1.5.0.36.
        return new Version(1, 5, 0, 36);
      }
    }

    public DateTime LicenseDate { get; set; }

    public TimeSpan Duration { get; set; }

    public string LicensedTo { get; set; }

    public Guid LicenseId { get; set; }

    public string LicenseHash { get; set; }

    public int ConcurrentUserLimit { get; set; }
  }
}
