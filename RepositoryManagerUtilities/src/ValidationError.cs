/*
 * An immutable value that ties a bundle and one of its components to a validation result. Equality
 * and hashing both use all three fields through the default comparers, so two instances built from
 * the same three references behave as one key in a dictionary or hash set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Doubled backslash-escaped braces print literal braces around the three field values in the
    /// debugger.
    /// </summary>
    [DebuggerDisplay(@"\{ Bundle = {Bundle}, Component = {Component}, ValidationErrors = {ValidationErrors} \}")]
    public sealed class ValidationError : IEquatable<ValidationError>
    {
        private readonly IBundle _Bundle;

        private readonly IComponent _component;

        private readonly IBundleValidation _ValidationErrors;

        public ValidationError(IBundle bundle, IComponent component, IBundleValidation validationErrors)
        {
            _Bundle = bundle;
            _component = component;
            _ValidationErrors = validationErrors;
        }

        public IBundle Bundle
        {
            get { return _Bundle; }
        }

        public IComponent Component
        {
            get { return _component; }
        }

        public IBundleValidation ValidationErrors
        {
            get { return _ValidationErrors; }
        }

        public override bool Equals(object obj)
        {
            // The type test turns null and objects of other types into false before the typed
            // overload runs, and the sealed class rules out subclasses.
            return obj is ValidationError && Equals((ValidationError)obj);
        }

        public bool Equals(ValidationError obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The default comparer treats two null fields as equal and a null against a non-null
            // as unequal, without throwing.
            if (!EqualityComparer<IBundle>.Default.Equals(_Bundle, obj._Bundle))
                return false;

            if (!EqualityComparer<IComponent>.Default.Equals(_component, obj._component))
                return false;

            if (!EqualityComparer<IBundleValidation>.Default.Equals(_ValidationErrors, obj._ValidationErrors))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // The three field hashes are combined with XOR. The default comparer gives 0 for null,
            // so an instance whose fields are all null hashes to 0.
            var c = 0;

            c ^= EqualityComparer<IBundle>.Default.GetHashCode(_Bundle);

            c ^= EqualityComparer<IComponent>.Default.GetHashCode(_component);

            c ^= EqualityComparer<IBundleValidation>.Default.GetHashCode(_ValidationErrors);

            return c;
        }

        public override string ToString()
        {
            // Doubled braces in the format string come out as single literal braces around the
            // text.
            return string.Format("{{ Bundle = {0}, Package = {1}, ValidationErrors = {2} }}", _Bundle, _component, _ValidationErrors);
        }
    }
}
