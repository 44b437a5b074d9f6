using DorvoVan.UI.Blazor.Components.Common.Buttons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Common.Wallet;

/// <summary>
/// A component for connecting to a digital wallet via Web3.
/// </summary>
public partial class ConnectWallet : ComponentBase
{
    [Inject] private IJSRuntime JSRuntime { get; set; } = default!;

    /// <summary>
    /// Gets or sets the URL of the wallet icon image.
    /// </summary>
    [Parameter]
    public string? IconUrl { get; set; }

    /// <summary>
    /// Gets or sets the label text displayed for the wallet connection button.
    /// </summary>
    [Parameter]
    public string? Label { get; set; }

    private string ConnectionString = "Currently not connected to any wallet";
    private string VerificationString = "Verification status: Not verified";
    private string ConnectedAddress = "";
    private bool ButtonDisabled;

    private async Task ConnectToMetamask()
    {
        if (!ButtonDisabled)
        {
            Console.WriteLine("Connecting to Metamask...");
            ButtonDisabled = true; // Disable the button
            // ButtonDisabled is set before the awaited call so a second click during the wallet
            // prompt is ignored.
            string? accountId;
            try
            {
                accountId = await JSRuntime.InvokeAsync<string>("connectToMetaMask");
            }
            finally
            {
                // This is reset whether the call returns normally or throws.
                ButtonDisabled = false; // Enable the button after the API call is complete
            }
            // A null or empty account leaves the previous address and status text in place.
            if (!string.IsNullOrEmpty(accountId))
            {
                ConnectedAddress = accountId;
                ConnectionString = "Currently connected to Metamask address: " + ConnectedAddress;
            }

            Console.WriteLine("Connected to Metamask: " + accountId);
        }
    }

    private async Task VerifySignature()
    {
        // If nothing has connected yet, ConnectedAddress is still the empty string when passed to
        // the script.
        string? sig = await JSRuntime.InvokeAsync<string>("signTypedDataV3", ConnectedAddress);
        VerificationString = "Verification signature result: " + sig;
    }

    /// <summary>
    /// The cursor style follows the same flag that blocks clicks and disables the verify button.
    /// </summary>
    private string CursorClass => !ButtonDisabled ? "cursor-pointer" : "cursor-not-allowed";

    private string StyleClass => "flex w-46 border rounded pl-2 items-center space-x-4 h-12 " + CursorClass;
}
