/*
 * Holds a value as either clear text or encrypted bytes, and adds an extension that returns plain
 * text in both cases. Each setter clears the other form when given a non-null value. The last
 * non-null assignment therefore decides which form is held and what IsEncrypted reports.
 */
using System;
using Octopus.Platform.Model;
using Octopus.Platform.Security.MasterKey;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model
{
    public class PropertyValue
    {
        string cleartextValue;
        EncryptedBytes encryptedValue;

        /// <summary>
        /// For serializer/materializer only
        /// </summary>
        [JsonConstructor]
        [Obsolete("Persistence only")]
        public PropertyValue()
        {
        }

        public PropertyValue(string value)
        {
            // A null string is stored as empty, so this constructor always produces a clear-text
            // value.
            CleartextValue = value ?? string.Empty;
        }

        public PropertyValue(EncryptedBytes encryptedValue)
        {
            EncryptedValue = encryptedValue;
        }

        [JsonIgnore]
        public bool IsEncrypted { get { return EncryptedValue != null; } }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CleartextValue
        {
            get { return cleartextValue; }
            set
            {
                // Setting EncryptedValue to null does not call back into this setter, so there is
                // no loop. Assigning null here leaves any encrypted value in place.
                if (value != null) EncryptedValue = null;
                cleartextValue = value;
            }
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public EncryptedBytes EncryptedValue
        {
            get { return encryptedValue; }
            set
            {
                // Mirrors the clear-text setter: a non-null ciphertext drops the clear text, while
                // null changes nothing else.
                if (value != null) CleartextValue = null;
                encryptedValue = value;
            }
        }
    }

    public static class PropertyValueEncryptionExtensions
    {
        /// <summary>
        /// A complement to <see cref="MasterKeyEncryptionExtensions.ToPlaintextString"/> that takes an
        /// argument of <seealso cref="PropertyValue"/>.
        /// </summary>
        /// <param name="encryption">The encryption object.</param>
        /// <param name="propertyValue">The property value to decrypt/return.</param>
		/// <exception cref="ArgumentNullException">encryption or propertyValue is null.</exception>
        public static string ToPlaintextString(this IMasterKeyEncryption encryption, PropertyValue propertyValue)
        {
            if (encryption == null)
                throw new ArgumentNullException("encryption");
            if (propertyValue == null)
                throw new ArgumentNullException("propertyValue");

            // Encrypted values are decrypted with the supplied encryption. Otherwise the stored
            // clear text is returned, which is null for an instance built by the parameterless
            // constructor.
            return propertyValue.IsEncrypted
                ? encryption.ToPlaintextString(propertyValue.EncryptedValue)
                : propertyValue.CleartextValue;
        }
    }
}
