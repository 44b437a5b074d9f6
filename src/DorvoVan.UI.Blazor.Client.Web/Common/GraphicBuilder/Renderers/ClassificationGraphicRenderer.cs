/*
 * Picks the graphic class for a classification id and has it draw into a render tree. The
 * constructor wraps the builder in one GraphicRenderer. Draw looks up the id, builds the matching
 * graphic by reflection from the args and that renderer, and runs its Draw.
 */
using static DorvoVan.TransactionModel.Classifications;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;

public class ClassificationGraphicRenderer
{
    #region DI

    #endregion

    #region State

    private int ClassificationId { get; }
    private GraphicRenderer Renderer { get; }

    #endregion

    #region Refs

    /// <summary>
    /// Maps classification values to graphic types; coin-to-coin trades and composite swaps share
    /// the Exchange graphic.
    /// </summary>
    private readonly Dictionary<int, Type> _types = new()
    {
        { OutgoingGift.Value, typeof(Graphics.Donation) },
        { Income.Value, typeof(Graphics.Income) },
        { CoinToCoinTrade.Value, typeof(Graphics.Exchange) },
        { Payment.Value, typeof(Graphics.Payment) },
        { HardForkIncome.Value, typeof(Graphics.HardFork) },
        { AirdropIncome.Value, typeof(Graphics.Airdrop) },
        { IncomingGift.Value, typeof(Graphics.IncomingGift) },
        { InterestIncome.Value, typeof(Graphics.InterestIncome) },
        { MiningIncome.Value, typeof(Graphics.MiningIncome) },
        { StakingIncome.Value, typeof(Graphics.StakingIncome) },
        { InvestmentLoss.Value, typeof(Graphics.InvestmentLoss) },
        { Theft.Value, typeof(Graphics.Theft) },
        { CasualtyLoss.Value, typeof(Graphics.CasualtyLoss) },
        { AddLiquidity.Value, typeof(Graphics.AddLiquidity) },
        { RemoveLiquidity.Value, typeof(Graphics.RemoveLiquidity) },
        { CompositeSwap.Value, typeof(Graphics.Exchange) },
        { Failure.Value, typeof(Graphics.Failure) },
        { Fee.Value, typeof(Graphics.Fee) },
        { Mint.Value, typeof(Graphics.Mint) },
    };

    #endregion

    #region UX Events

    #endregion

    #region Constructor

    public ClassificationGraphicRenderer(RenderTreeBuilder builder, int classificationId)
    {
        Renderer = new GraphicRenderer(builder);
        ClassificationId = classificationId;
    }

    #endregion

    #region Business Logic

    public void Draw(Graphics.ClassificationArgs args)
    {
        var paramArray = new[] { typeof(Graphics.ClassificationArgs), typeof(GraphicRenderer) };
        var argsArray = new object[] { args, Renderer };

        // An id with no entry draws nothing.
        if (!_types.ContainsKey(ClassificationId)) return;

        // Each mapped type needs a public constructor taking exactly (ClassificationArgs,
        // GraphicRenderer); without it GetConstructor returns null and the call throws. A new
        // graphic is built on every Draw, while the renderer and its sequence counter persist
        // across calls on this instance.
        var classificationGraphic = (Graphics.ClassificationGraphic)_types[ClassificationId].GetConstructor(paramArray)!.Invoke(argsArray);

        classificationGraphic.Draw();
    }

    #endregion

    #region Methods

    #endregion

    #region DI Methods

    #endregion

    #region Service Methods

    #endregion

    #region UI Methods

    #endregion
}
