<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="WebSiteBralazo.index" %>

<!DOCTYPE html>
<html lang="es">
<head runat="server">
    <meta charset="utf-8" />
    <title>Bralazo - Aislamiento térmico</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Bralazo</h1>

        <h2>Contacto</h2>
        <p>Nombre <input type="text" id="contactoNombre" /></p>
        <p>Apellido <input type="text" id="contactoApellido" /></p>
        <p>Teléfono <input type="text" id="contactoTelefono" /></p>
        <p>Email <input type="email" id="contactoEmail" /></p>
        <p>Comentarios <textarea id="contactoComentarios"></textarea></p>
        <button type="button" onclick="enviarContacto()">Enviar</button>
        <p id="respuestaContacto"></p>

        <h2>Transparencia</h2>
        <p>Nombre <input type="text" id="transparenciaNombre" /></p>
        <p>Email <input type="email" id="transparenciaEmail" /></p>
        <p>Plaza <input type="text" id="transparenciaPlaza" /></p>
        <p>Comentarios <textarea id="transparenciaComentarios"></textarea></p>
        <button type="button" onclick="enviarTransparencia()">Enviar</button>
        <p id="respuestaTransparencia"></p>

        <h2>Boletín</h2>
        <p>Email <input type="email" id="boletinEmail" /></p>
        <p>Nombre <input type="text" id="boletinNombre" /></p>
        <button type="button" onclick="enviarBoletin()">Suscribirme</button>
        <p id="respuestaBoletin"></p>

        <h2>Bolsa de trabajo</h2>
        <p>Nombre <input type="text" id="bolsaNombre" /></p>
        <p>Email <input type="email" id="bolsaEmail" /></p>
        <p>Teléfono <input type="text" id="bolsaTelefono" /></p>
        <p>Ciudad <input type="text" id="bolsaCiudad" /></p>
        <p>Área de interés <input type="text" id="bolsaArea" /></p>
        <p>Resumen de experiencia <textarea id="bolsaResumen"></textarea></p>
        <p>CV (.doc, .docx o .pdf) <input type="file" id="bolsaArchivo" accept=".doc,.docx,.pdf" /></p>
        <button type="button" onclick="enviarBolsa()">Enviar</button>
        <p id="respuestaBolsa"></p>

        <h2>Calculadora de carga térmica</h2>
        <p>Temperatura (°C)
            <select id="sGrados"><option>29</option><option>32</option><option>35</option><option>38</option><option>41</option><option>43</option></select></p>
        <p>Oscilación diaria
            <select id="sTdiaria"><option value="L">Baja</option><option value="M">Media</option><option value="H">Alta</option></select></p>
        <p>Techo
            <select id="sMaterialTecho"><option value="0">Techo de 10 cm</option><option value="1">Techo de 16 cm</option><option value="2">Techo de 25 cm</option></select></p>
        <p>Muro
            <select id="sMaterialMuro"><option value="0">Muro de 12 cm</option><option value="1">Muro de 14 cm</option><option value="2">Muro de ladrillo de 12.6 cm</option></select></p>
        <p>Orientación
            <select id="sOrientacion"><option value="0">Norte</option><option value="1">Sur</option><option value="2">Este</option><option value="3">Oeste</option></select></p>
        <p>Ancho (m) <input type="number" id="sAncho" value="10" /></p>
        <p>Largo (m) <input type="number" id="sLargo" value="10" /></p>
        <p>Niveles <input type="number" id="sNivel" value="1" /></p>
        <p>Ventanas: Norte <input type="number" id="sVentanasNorte" value="0" /> Sur <input type="number" id="sVentanasSur" value="0" />
            Este <input type="number" id="sVentanasEste" value="0" /> Oeste <input type="number" id="sVentanasOeste" value="0" /></p>
        <p>Puertas: Norte <input type="number" id="sPuertasNorte" value="0" /> Sur <input type="number" id="sPuertasSur" value="0" />
            Este <input type="number" id="sPuertasEste" value="0" /> Oeste <input type="number" id="sPuertasOeste" value="0" /></p>
        <p>Latitud <input type="number" id="sLatitud" value="25" /></p>
        <p>Factor <input type="number" id="sFactor" value="1" /></p>
        <button type="button" onclick="calcularCarga()">Calcular</button>
        <p id="respuestaCalculadora"></p>
    </form>

    <script>
        function valor(id) {
            return document.getElementById(id).value;
        }

        // Llama un método de la página y muestra la respuesta ("d", o "Message" si hubo error)
        function llamar(metodo, datos, salida, mostrar) {
            fetch('index.aspx/' + metodo, {
                method: 'POST',
                headers: { 'Content-Type': 'application/json; charset=utf-8' },
                body: JSON.stringify(datos)
            }).then(function (r) { return r.json(); }).then(function (r) {
                document.getElementById(salida).innerText = r.d === undefined ? r.Message : mostrar(r.d);
            });
        }

        function texto(d) {
            return d;
        }

        function enviarContacto() {
            llamar('EnviarCorreo', {
                parametro1: valor('contactoNombre'), parametro2: valor('contactoApellido'), parametro3: valor('contactoTelefono'),
                parametro4: valor('contactoEmail'), parametro5: '', parametro6: '',
                parametro7: valor('contactoComentarios'), parametro8: 'general'
            }, 'respuestaContacto', texto);
        }

        function enviarTransparencia() {
            llamar('EnviarCorreo', {
                parametro1: valor('transparenciaNombre'), parametro2: valor('transparenciaEmail'), parametro3: valor('transparenciaPlaza'),
                parametro4: '', parametro5: '', parametro6: '',
                parametro7: valor('transparenciaComentarios'), parametro8: 'transparencia'
            }, 'respuestaTransparencia', texto);
        }

        function enviarBoletin() {
            llamar('EnviarCorreoBoletin', { parametro1: valor('boletinEmail'), parametro2: valor('boletinNombre') }, 'respuestaBoletin', texto);
        }

        function enviarBolsa() {
            var datos = new FormData();
            datos.append('parametro1', valor('bolsaNombre'));
            datos.append('parametro2', valor('bolsaEmail'));
            datos.append('parametro3', valor('bolsaTelefono'));
            datos.append('parametro4', valor('bolsaCiudad'));
            datos.append('parametro7', valor('bolsaArea'));
            datos.append('parametro8', valor('bolsaResumen'));
            var archivo = document.getElementById('bolsaArchivo').files[0];
            if (archivo)
                datos.append('archivo', archivo);
            fetch('FileUploadHandler.ashx', { method: 'POST', body: datos }).then(function (r) { return r.text(); }).then(function (r) {
                document.getElementById('respuestaBolsa').innerText = r;
            });
        }

        function calcularCarga() {
            var datos = {};
            ['sGrados', 'sTdiaria', 'sMaterialTecho', 'sOrientacion', 'sFactor', 'sAncho', 'sLargo', 'sNivel',
                'sVentanasNorte', 'sVentanasSur', 'sVentanasEste', 'sVentanasOeste',
                'sPuertasNorte', 'sPuertasSur', 'sPuertasEste', 'sPuertasOeste', 'sMaterialMuro', 'sLatitud'].forEach(function (id) {
                    datos[id] = valor(id);
                });
            llamar('CalculaCarga', datos, 'respuestaCalculadora', function (d) {
                var c = JSON.parse(d);
                return 'Aislando muro y techo: ' + c.sMuroTechoPorcentaje + ' (ahorro ' + c.sMuroTechoPorcen2 + ')\n'
                    + 'Aislando techo: ' + c.sTechoPorcentaje + ' (ahorro ' + c.sTechoPorcen2 + ')\n'
                    + 'Aislando muro: ' + c.sMuroPorcentaje + ' (ahorro ' + c.sMuroPorcen2 + ')\n'
                    + 'Diferencia: ' + c.sDiferenciaPorcen + '\n'
                    + 'Carga sin aislamiento: ' + c.dNoAislamiento;
            });
        }
    </script>
</body>
</html>
