// Stand-in for the host program's patient/visit model (GalvoZa.Model). The host itself cannot be
// had; this keeps only what the ASQ component and the example start use: a session holding the
// current patient and visit, with the events the host raises when either changes.
using System;

namespace GalvoZa.Model
{
    /// <summary>Implemented by a plug-in that the host hands its Session.</summary>
    public interface ModelConsumer
    {
        Session Session { get; set; }
    }

    public class Session
    {
        private Context _context = new Context();

        public Context Context
        {
            get { return this._context; }
        }

        public event EventHandler RefreshRequested;

        /// <summary>Asks every consumer to reload, as the host's Refresh command does.</summary>
        public void RequestRefresh()
        {
            if (this.RefreshRequested != null)
            {
                this.RefreshRequested(this, EventArgs.Empty);
            }
        }
    }

    public class Context
    {
        private Patient _patient;
        private Visit _visit;

        public event EventHandler<ContextChangedArgs> Changed;

        public Patient Patient
        {
            get { return this._patient; }
            set
            {
                this._patient = value;
                this.OnChanged(new ContextChangedArgs(true, false));
            }
        }

        public Visit Visit
        {
            get { return this._visit; }
            set
            {
                this._visit = value;
                this.OnChanged(new ContextChangedArgs(false, true));
            }
        }

        public bool HasPatient
        {
            get { return this.Patient != null; }
        }

        public bool HasVisit
        {
            get { return this.Visit != null; }
        }

        public bool HasUnlockedVisit
        {
            get { return this.HasVisit && !this.Visit.IsLocked; }
        }

        protected virtual void OnChanged(ContextChangedArgs args)
        {
            if (this.Changed != null)
            {
                this.Changed(this, args);
            }
        }
    }

    public class ContextChangedArgs : EventArgs
    {
        private bool _isPatientChange;
        private bool _isVisitChange;

        public ContextChangedArgs(bool isPatientChange, bool isVisitChange)
        {
            this._isPatientChange = isPatientChange;
            this._isVisitChange = isVisitChange;
        }

        public bool IsPatientChange
        {
            get { return this._isPatientChange; }
        }

        public bool IsVisitChange
        {
            get { return this._isVisitChange; }
        }
    }

    public class Patient
    {
        private string _dfn;

        public Patient(string dfn)
        {
            this._dfn = dfn;
        }

        /// <summary>The patient's key on the clinical database server.</summary>
        public string Dfn
        {
            get { return this._dfn; }
        }
    }

    public class Visit
    {
        private DateTime _dateTime;
        private bool _isStub;
        private bool _isLocked;

        public Visit(DateTime dateTime, bool isStub, bool isLocked)
        {
            this._dateTime = dateTime;
            this._isStub = isStub;
            this._isLocked = isLocked;
        }

        public DateTime DateTime
        {
            get { return this._dateTime; }
        }

        /// <summary>A visit picked in the host but not yet created on the server.</summary>
        public bool IsStub
        {
            get { return this._isStub; }
        }

        public bool IsLocked
        {
            get { return this._isLocked; }
        }

        /// <summary>Makes a stub visit a real one; the stand-in host keeps visits in memory only.</summary>
        public bool Create()
        {
            this._isStub = false;
            return true;
        }
    }
}
