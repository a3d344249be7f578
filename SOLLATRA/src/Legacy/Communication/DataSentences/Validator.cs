using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLLATRA.Legacy.Communication.DataSentences
{
    #region EventArgs

    public class ValidatorSuccessEventArgs<T> : EventArgs
    {
        public T ValidatedObject;

        public ValidatorSuccessEventArgs(T Object)
        {
            ValidatedObject = Object;
        }

    }

    public class ValidatorFailureEventArgs : EventArgs
    {
        public List<String> FailedValidationData;

        public ValidatorFailureEventArgs(List<String> FailedData)
        {
            FailedValidationData = FailedData;
        }
    }

    #endregion

    #region Validator

    /// <summary>
    /// Subclasses turn a field list, such as one from Parse, into a T. They report the outcome
    /// through _onSuccess and _onFailure.
    /// </summary>
    [Obsolete("Use SOLLATRA.Core.PhasedValidator")]
    /// <summary>
    /// Abstract class for taking receiveing a set of validaded data like that from a PhasedParser and creating an arbitrary type of
    /// object.
    /// </summary>
    /// <typeparam name="T">The type that the validator will return on a successful validation.</typeparam>
    public abstract class Validator<T>
    {
        ValidatorSuccessEventHandler<T> OnSuccess;
        ValidatorFailureEventHandler OnFailure;

        #region EventHandlers

        /// <summary>
        /// When a validation succeeds, it triggers all functions subscribed to
        /// its Success Delegate.
        /// </summary>
        public event ValidatorSuccessEventHandler<T> Success
        {
            add { OnSuccess += value; }
            remove { OnSuccess -= value; }
        }


        /// <summary>
        /// When a validation fails, it triggers all functions subscribed to
        /// its Failure Delegate.
        /// </summary>
        public event ValidatorFailureEventHandler Failure
        {
            add { OnFailure += value; }
            remove { OnFailure -= value; }
        }

        #endregion

        /// <summary>
        /// The event is raised only when there is at least one subscriber. Overrides can add their
        /// own handling.
        /// </summary>
        protected virtual void _onSuccess(T ValidatedObject)
        {
            if (OnSuccess != null)
                OnSuccess(this, new ValidatorSuccessEventArgs<T>(ValidatedObject));
        }

        protected virtual void _onFailure(List<String> ValidationData)
        {
            if (OnFailure != null)
                OnFailure(this, new ValidatorFailureEventArgs(ValidationData));
        }

        /// <summary>
        /// Takes a given set of data and returns a T. Basically this is a cast from List-string to T.
        /// </summary>
        public abstract T Validate(List<String> ValidationData);

    }

    #endregion
}
