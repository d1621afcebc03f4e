using System;

namespace InFlyMock.Core
{
    // ends the Record or Replay mode that Controller started
    class ModeScope : IDisposable
    {
        #region public functions
        public void Dispose()
        {
            // whatever mode is active, disposing always returns to None
            Controller.endMode();
        }
        #endregion public functions
    }
}
