/*
 * Pairs a native he pointer with a Framework instance; internal code builds it and reads the
 * pointer back through GetReference, which neither copies nor frees it.
 */
using std;

namespace EPassportAPI
{
    public class CertificateReference
    {
        private Framework m_framework;
        unsafe private he* m_ref;

        unsafe internal CertificateReference(Framework framework, he* r)
        {
            m_framework = framework;
            m_ref = r;
        }

        unsafe internal he* GetReference()
        {
            return m_ref;
        }
    }
}
