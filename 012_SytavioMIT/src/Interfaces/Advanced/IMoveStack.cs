/*
 * Execute takes the whole ISettings object and returns nothing.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IMoveStack {

        void Execute (ISettings settings);
        
    }
}
