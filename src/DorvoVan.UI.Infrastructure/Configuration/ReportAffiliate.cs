/*
 * An immutable record describing an affiliate entry: an Enabled flag plus Text, Link and Icon
 * strings.
 */
namespace DorvoVan.UI.Infrastructure.Configuration;

public record ReportAffiliate(
  bool Enabled,
  string Text,
  string Link,
  string Icon
);
