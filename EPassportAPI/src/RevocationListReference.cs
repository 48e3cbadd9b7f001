/*
 * Pairs a native hf pointer with a Framework instance; internal code builds it and reads the
 * pointer back through GetReference, which neither copies nor frees it.
 */
using std;

namespace EPassportAPI
{
    public class RevocationListReference
    {
        private Framework m_framework;
        unsafe private hf* m_ref;

        unsafe internal RevocationListReference(Framework framework, hf* r)
        {
            m_framework = framework;
            m_ref = r;
        }

        unsafe internal hf* GetReference()
        {
            return m_ref;
        }
    }
}
