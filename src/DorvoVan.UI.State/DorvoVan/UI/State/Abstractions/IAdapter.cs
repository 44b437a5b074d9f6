/*
 * Maps remote values to local ones; ToRemote has a default body throwing NotSupportedException, so
 * implementers may leave it out.
 */
namespace DorvoVan.UI.State.Abstractions;

public interface IAdapter<TLocal, TRemote>
{
    public TLocal ToLocal(TRemote remote);

    public TRemote ToRemote(TLocal local) => throw new NotSupportedException();
}
