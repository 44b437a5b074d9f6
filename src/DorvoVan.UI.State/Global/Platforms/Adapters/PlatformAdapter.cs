/*
 * Converts a platform record from the platforms service into the UI model. It copies scalar
 * fields, casts the numeric type and status to local enums, and turns import method numbers into
 * local types through the injected adapter; only this direction is supported.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.API.Clients.PlatformsService;
using DorvoVan.UI.Common.Extensions;
using Enum = System.Enum;

namespace DorvoVan.UI.State.Features.Global.Platforms.Adapters;

public class PlatformAdapter : IAdapter<Platform, CryptoPlatformDTO>
{
	private readonly IAdapter<ImportMethodType, int> _importMethodAdapter;

	public PlatformAdapter(IAdapter<ImportMethodType, int> importMethodAdapter)
	{
		_importMethodAdapter = importMethodAdapter;
	}
	
	public Platform ToLocal(CryptoPlatformDTO remote)
	{
		// Null lists from the service become empty, so the projections below never see null.
		var credentialSchemaTokensRemote = remote.CredentialSchemaTokens
		                                   ?? new List<CredentialSchemaToken>();

		var supportedImportMetodsRemote = remote.SupportedImportMethods
		                                  ?? new List<int>();

		var helpGuideUrlsRemote = remote.ImportMethodGuides
		                                          ?? new List<GuideUrlMap>();
		return new Platform
		{
			Id = remote.Id,
			Name = remote.Name,
			IconUrl = remote.FaviconUrl,
			Type = (Enums.PlatformType)remote.PlatformType,
			Status = (Enums.PlatformStatus)remote.Status,
			IsNative = remote.IsNative,

			CredentialSchemaTokens = credentialSchemaTokensRemote
				.Select(o =>
				{
					return new Assets.Models.CredentialSchemaToken
					{
						Id = o.Id,
						DisplayName = o.DisplayName,
						Key = o.Key,
						Order = o.Order,
						ExpectedLength = o.ExpectedLength
					};
				})
				.ToImmutableHashSet(),
			ImportMethodTypes = supportedImportMetodsRemote
				.Select(o =>
				{
					return _importMethodAdapter.ToLocal(o);
				}).ToList()
				.AppendIf(remote.Id == 1000, ImportMethodType.Manual)
				.ToImmutableHashSet(),
			HelpGuideUrls = helpGuideUrlsRemote
				.ToImmutableDictionary(
					o =>
					{
						return _importMethodAdapter.ToLocal(o.Method);
					}, 
					o =>
					{
						return o.GuideUrl;
					})
		};
	}

	CryptoPlatformDTO IAdapter<Platform, CryptoPlatformDTO>.ToRemote(Platform local)
	{
		// Converting back is not supported and always throws.
		throw new System.NotSupportedException();
	}
}
