/*
 * Pairs a native hg pointer with a Framework instance; internal code builds it and reads the
 * pointer back through GetReference, which neither copies nor frees it.
 */
using std;

namespace EPassportAPI
{
    public class MasterListReference
    {
        private Framework m_framework;
        unsafe private hg* m_ref;

        unsafe internal MasterListReference(Framework framework, hg* r)
        {
            m_framework = framework;
            m_ref = r;
        }

        unsafe internal hg* GetReference()
        {
            return m_ref;
        }
    }
}
