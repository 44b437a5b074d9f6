/*
 * Makes ReportState loading depend on IndividualState: loading may start only once the individual
 * state is Loaded. Its load action requests report options for that individual's id, and Subscribe
 * forwards the individual state's change notifications to the caller's callback.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Store;

public class ReportStateDependencyHandler : IStateDependencyHandler<ReportState>{
    private readonly IStateLoader<IndividualState> _individualState;

    public ReportStateDependencyHandler(IStateLoader<IndividualState> individualState)
    {
        _individualState = individualState;
    }
    
    public object CreateLoadStateAction()
    {
        // Reads Value.IndividualId directly, so call this only after CheckDependencies returns
        // true.
        return new LoadReportOptionsRequestAction(_individualState.Value.IndividualId);
    }

    public bool CheckDependencies()
    {
        return _individualState.LoadingState == LoadingValue.Loaded;
    }

    public IDisposable Subscribe(Action callback)
    {
        return new DisposableGroup(new List<IDisposable>(1)
        {
            _individualState.Subscribe(callback),
        });
    }
}
