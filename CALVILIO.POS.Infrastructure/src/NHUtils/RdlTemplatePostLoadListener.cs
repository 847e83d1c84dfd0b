/*
 * Post-load listener that, for each loaded RdlTemplate, checks that its body exists in the
 * repository and then replaces the body with the one found by the body's file name.
 */
using CALVILIO.POS.Domain.Repositories;
using NHibernate.Event;

namespace CALVILIO.POS.Infrastructure.NHUtils;

public class RdlTemplatePostLoadListener : IPostLoadEventListener
{
    private readonly IRdlBodyRepository repository;

    public RdlTemplatePostLoadListener(IRdlBodyRepository repository)
    {
        this.repository = repository;
    }

    public void OnPostLoad(PostLoadEvent @event)
    {
        if (@event.Entity is not Domain.Printing.Rdl.RdlTemplate template)
        {
            return;
        }

        repository.AssertBodyExistsFor(template);

        // Asigna el body cargado
        template.Body = repository.FindByFileName(template.Body.FileName);
    }
}
